/*
 * Extension methods on a CefSharp IFrame that run a script in that frame and return what the
 * script produced, as a bool, string or int. Every method takes the same path: it rejects a null
 * frame with an ArgumentException, takes a script text from UiStrings, and uses Regex.Replace to
 * put the caller's values into it. It then awaits EvaluateScriptAsync, turns a failed evaluation
 * into an Exception carrying the engine's message, and converts the raw result. The methods keep
 * no state between calls, so each call is independent and makes one round trip to the page.
 */
using System;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using CefSharp;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

/// <summary>
/// Each method converts the evaluation result directly, with no fallback. A script that returns
/// null or an unexpected type therefore surfaces here as an exception, not as a default value.
/// </summary>
public static class FrameExtensions
{
    /// <summary>
    /// Returns the script's boolean result after the id is placed into the script. Unboxing a null
    /// or non-bool result throws instead of returning false.
    /// </summary>
    public static async Task<bool> ElementExistsByIdAsync(this IFrame frame, string id)

    {
        // Extension methods can be called on a null receiver, so without this check a null frame
        // would fail later with a less direct NullReferenceException. The first argument is the
        // message and the second is the parameter name.
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ឨᙍ, UiStrings.ឪᙍ);
        }

        var script = UiStrings.ឬᙍ;
        // Regex.Replace substitutes every match of the pattern, not just the first. The id is used
        // as a replacement string, so sequences such as "$1" or "$$" inside it are read as
        // substitution tokens, not copied as text.
        script = Regex.Replace(script, UiStrings.ឮᙍ, id);
        // The second argument is the script URL reported with errors, and 1 is the starting line
        // number used in those reports.
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ឰᙍ, 1);
        if (!result.Success)
        {
            // Message is the engine's error text, so the caller sees the script error instead of a
            // cast failure on a missing result.
            throw new Exception(result.Message);
        }
        // Unboxing succeeds only when the result was boxed as a bool. A null result throws
        // NullReferenceException and any other type throws InvalidCastException.
        return (bool)result.Result;
    }
    public static async Task<bool> ClassNameExistsAsync(this IFrame frame, string className)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ឲᙍ, UiStrings.bvv);
        }

        var script = UiStrings.bvx;
        // Unlike the id lookup, the class name is wrapped between two fixed UiStrings pieces
        // before it replaces the pattern. The whole combined text becomes the replacement.
        script = Regex.Replace(script, UiStrings.bvz, UiStrings.bwb + className + UiStrings.bwd);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.bwf, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }
    public static async Task<bool> ClassNameVisibleAsync(this IFrame frame, string className)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.bwh, UiStrings.bwj);
        }

        var script = UiStrings.bwl;
        // The class name is inserted bare here, with no surrounding pieces, unlike in
        // ClassNameExistsAsync.
        script = Regex.Replace(script, UiStrings.bwn, className);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.bwo, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }
    public static async Task<bool> SetInputValueAsync(this IFrame frame, string input, string val)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.bwq, UiStrings.bws);
        }

        var script = UiStrings.bwu;
        // Order matters: the second replacement runs over the whole script, including the text
        // just inserted for input. If input contains a match for the second pattern, that match is
        // replaced by val as well.
        script = Regex.Replace(script, UiStrings.bww, input);
        script = Regex.Replace(script, UiStrings.bwy, m => val);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.bxa, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }
    public static async Task<bool> IsPageReadyAsync(this IFrame frame)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.bxc, UiStrings.bxe);
        }

        // No caller value is substituted; the script text runs as stored.
        var script = UiStrings.bxg;
        var result = await frame.EvaluateScriptAsync(script, UiStrings.bxi, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }
    public static async Task<bool> ClickElementByIdAsync(this IFrame frame, string Id)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.bxk, UiStrings.bxm);
        }

        var script = UiStrings.bxo;
        // Every match of the pattern receives the same Id.
        script = Regex.Replace(script, UiStrings.bxp, Id);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.bxr, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }
    public static async Task<string> GetValueByIdAsync(this IFrame frame, string Id)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.bxt, UiStrings.bxv);
        }
        var script = UiStrings.bxx;
        script = Regex.Replace(script, UiStrings.bxz, Id);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.byb, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        // ToString turns any returned type into text, for example a number or bool. A null result
        // throws NullReferenceException here.
        return result.Result.ToString();
    }
    public static async Task<string> GetTagTextAsync(this IFrame frame, string tag)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.byd, UiStrings.ᠾᙍ);
        }

        var script = UiStrings.byg;
        // The tag is inserted as given; the script decides which of several matching elements is
        // read.
        script = Regex.Replace(script, UiStrings.byi, tag);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.byk, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result.ToString();
    }

    public static async Task<string> GetElementHtmlByIdAsync(this IFrame frame, string id)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.byl, UiStrings.byn);
        }

        var script = UiStrings.byp;
        script = Regex.Replace(script, UiStrings.byr, id);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᠠᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        // The same null rule as the other string getters applies: a missing result throws instead
        // of yielding an empty string.
        return result.Result.ToString();
    }
    public static async Task<bool> ClickByClassNameAsync(this IFrame frame, string classname)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᠢᙍ, UiStrings.ᠤᙍ);
        }

        var script = UiStrings.ᠦᙍ;
        // The class name is placed in the script as given.
        script = Regex.Replace(script, UiStrings.ᠨᙍ, classname);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᠪᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> ResizeWindowAsync(this IFrame frame, int size)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᠬᙍ, UiStrings.ᠮᙍ);
        }

        var script = UiStrings.ᠰᙍ;
        // The integer is converted to text and framed by two fixed pieces; for example, a size of
        // 800 contributes the characters "800" between them. That combined text then replaces the
        // pattern.
        script = Regex.Replace(script, UiStrings.ᠲᙍ, UiStrings.ᡂᙍ + size.ToString() + UiStrings.ᡄᙍ);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᡆᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }
    public static async Task<string> GetDocumentTitleAsync(this IFrame frame)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᡈᙍ, UiStrings.ᡊᙍ);
        }

        // Runs without substitution and converts whatever comes back with ToString.
        var script = UiStrings.ᡘᙍ;
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᡎᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result.ToString();
    }
    public static async Task<string> GetPageUrlAsync(this IFrame frame)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.bys, UiStrings.ᡒᙍ);
        }

        // Same pattern as the title read: a fixed script and a text result.
        var script = UiStrings.ᡔᙍ;
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᡖᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result.ToString();
    }

    public static async Task<string> GetClassNameTextAsync(this IFrame frame, string classname)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᡀᙍ, UiStrings.ᡚᙍ);
        }

        var script = UiStrings.ᡙᙍ;
        // Only the class name is substituted. The result goes through ToString, so a non-string
        // value is still returned as its text form.
        script = Regex.Replace(script, UiStrings.ᡞᙍ, classname);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᡠᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result.ToString();
    }
    public static async Task<string> GetElementValueByIdAsync(this IFrame frame, string id)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᡢᙍ, UiStrings.ᡤᙍ);
        }

        var script = UiStrings.ᡦᙍ;
        // Shares its shape with GetValueByIdAsync but uses its own script text and pattern.
        script = Regex.Replace(script, UiStrings.ᡨᙍ, id);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᡪᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result.ToString();
    }
    public static async Task<bool> ToggleClassNameAsync(this IFrame frame, string classname)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᡬᙍ, UiStrings.ᡮᙍ);
        }

        var script = UiStrings.ᡰᙍ;
        // The returned bool comes from the script; unboxing rules match the other bool methods.
        script = Regex.Replace(script, UiStrings.ᡲᙍ, classname);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᢂᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<string> GetBodyTextAsync(this IFrame frame)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᢄᙍ, UiStrings.byu);
        }

        // Fixed script; the whole result is converted with ToString.
        var script = UiStrings.ᢈᙍ;
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᢊᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result.ToString();
    }
    public static async Task<string> GetClassTextInElementAsync(this IFrame frame, string id, string className)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᢘᙍ, UiStrings.ᢎᙍ);
        }

        var script = UiStrings.ᢾᙍ;
        // The id is substituted before the class name. A class-name pattern match inside the
        // inserted id would therefore also be replaced.
        script = Regex.Replace(script, UiStrings.ᢒᙍ, id);
        script = Regex.Replace(script, UiStrings.ᢔᙍ, className);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᢖᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        // A direct string cast, unlike ToString, returns null when the result is null. It throws
        // InvalidCastException when the result is any other type.
        return (string)result.Result;
    }

    public static async Task<string> GetCookiesAsync(this IFrame frame)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᢀᙍ, UiStrings.ᢚᙍ);
        }

        // Fixed script; the returned text is passed through unchanged apart from ToString.
        var script = UiStrings.ᢙᙍ;
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᢞᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result.ToString();
    }
    public static async Task<string> GetPageSourceAsync(this IFrame frame)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᢠᙍ, UiStrings.ᢢᙍ);
        }

        // Fixed script; the result can be large, since it is returned in one piece as a single
        // string.
        var script = UiStrings.ᢤᙍ;
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᢦᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result.ToString();
    }
    public static async Task<bool> HasAttributeAsync(this IFrame frame, string className, string attribute)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᢨᙍ, UiStrings.ᢪᙍ);
        }

        var script = UiStrings.byy;
        // The class name goes in first, then the attribute. The attribute replacement also scans
        // the inserted class name.
        script = Regex.Replace(script, UiStrings.bza, className);
        script = Regex.Replace(script, UiStrings.ᢰᙍ, attribute);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᢲᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }
    public static async Task<int> GetPageHeightAsync(this IFrame frame)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᣂᙍ, UiStrings.ᣄᙍ);
        }

        var script = UiStrings.ᣆᙍ;
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᣈᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        // Unboxing to int works only if the value was boxed as an int. A result boxed as a double,
        // for instance, throws InvalidCastException.
        return (int)result.Result;
    }

    public static async Task<int> GetScrollPositionAsync(this IFrame frame)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᣊᙍ, UiStrings.ᣘᙍ);
        }

        var script = UiStrings.ᣎᙍ;
        // The same int unboxing rule applies as for the page height.
        var result = await frame.EvaluateScriptAsync(script, UiStrings.bzb, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (int)result.Result;
    }
    public static async Task<string> GetAttributeByClassAsync(this IFrame frame, string classname)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᣒᙍ, UiStrings.ᣔᙍ);
        }

        var script = UiStrings.ᣖᙍ;
        // Only the class name is substituted; a null result throws in ToString.
        script = Regex.Replace(script, UiStrings.ᣀᙍ, classname);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᣚᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result.ToString();
    }

    public static async Task<int> CountElementsByClassAsync(this IFrame frame, string classname)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᣙᙍ, UiStrings.ᣞᙍ);
        }

        // The script is assembled from five fixed pieces joined by the numbers 1, 1, 0 and 0.
        // String concatenation writes them as the characters "1", "1", "0" and "0". The class name
        // is substituted after assembly.
        var script = UiStrings.ᣠᙍ +

    1 +

    UiStrings.ᣢᙍ +

    1 +

    UiStrings.ᣤᙍ + 0 + UiStrings.ᣦᙍ + 0 +

    UiStrings.ᣨᙍ;
        // Substitution runs over the fully assembled text, so a match in any of the five pieces is
        // replaced.
        script = Regex.Replace(script, UiStrings.ᣪᙍ, classname);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᣬᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        // The count must come back boxed as an int, or the unboxing throws.
        return (int)result.Result;
    }


    public static async Task<bool> ScrollByClassStepAsync(this IFrame frame, string classname, string scrollStep)

    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᣮᙍ, UiStrings.ᣰᙍ);
        }

        // Built like the count script: fixed pieces joined with the numbers 1 and 0 written as
        // text.
        var script = UiStrings.ᣲᙍ +

    1 +

    UiStrings.ᤂᙍ + 0 + UiStrings.ᤄᙍ;
        script = Regex.Replace(script, UiStrings.ᤆᙍ, classname);
        // scrollStep is a string and is inserted exactly as passed, with no numeric check. It is
        // substituted after the class name, so it can also replace matches inside the inserted
        // class name.
        script = Regex.Replace(script, UiStrings.ᤈᙍ, scrollStep);
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᤊᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }
    public static async Task<string> GetSelectedTextAsync(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiStrings.ᤘᙍ, UiStrings.ᤎᙍ);
        }

        var script = UiStrings.bzd;
        var result = await frame.EvaluateScriptAsync(script, UiStrings.ᤒᙍ, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        // Returns null when nothing comes back, since a string cast of null does not throw.
        return (string)result.Result;
    }
}
