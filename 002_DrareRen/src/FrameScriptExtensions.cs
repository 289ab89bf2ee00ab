/*
 * Extension methods on a CefSharp IFrame that run a script in that frame and return what the
 * script produced, as a bool, string or int. Every method takes the same path: it rejects a null
 * frame with an ArgumentException, takes its script text from UiText, puts the caller's values
 * into it with Regex.Replace, awaits EvaluateScriptAsync, turns a failed evaluation into an
 * Exception carrying the engine's message, and converts the raw result.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CefSharp;

public static class FrameScriptExtensions
{
    public static async Task<bool> ElementExistsById(this IFrame frame, string id)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptElementExistsById;
        script = Regex.Replace(script, UiText.FrameScriptArg1, id);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> ElementExistsByClassName(this IFrame frame, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptElementExistsByClassName;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> IsPageLoaded(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptIsPageLoaded;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<string> GetTextByXPath(this IFrame frame, string xpath)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetTextByXPath;
        script = Regex.Replace(script, UiText.FrameScriptArg1, xpath);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<bool> SetInputValue(this IFrame frame, string elementId, string value)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptSetInputValue;
        script = Regex.Replace(script, UiText.FrameScriptArg1, elementId);
        script = Regex.Replace(script, UiText.FrameScriptArg2, value);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> TryClickById(this IFrame frame, string id)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptTryClickById;
        script = Regex.Replace(script, UiText.FrameScriptArg1, id);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> IsFormSubmitted(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptIsFormSubmitted;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> CheckDocumentState(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptCheckDocumentState;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> IsClassActive(this IFrame frame, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptIsClassActive;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<string> GetElementTextById(this IFrame frame, string id)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetElementTextById;
        script = Regex.Replace(script, UiText.FrameScriptArg1, id);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetElementValueById(this IFrame frame, string id)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetElementValueById;
        script = Regex.Replace(script, UiText.FrameScriptArg1, id);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetFirstTagText(this IFrame frame, string tagName)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetFirstTagText;
        script = Regex.Replace(script, UiText.FrameScriptArg1, tagName);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetActiveElementId(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetActiveElementId;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<bool> TryClickNestedTag(this IFrame frame, string outerTagName, string innerTagName, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptTryClickNestedTag;
        script = Regex.Replace(script, UiText.FrameScriptArg1, outerTagName);
        script = Regex.Replace(script, UiText.FrameScriptArg2, innerTagName);
        script = Regex.Replace(script, UiText.FrameScriptArg3, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> ScrollByPixels(this IFrame frame, int pixels)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptScrollByPixels;
        script = Regex.Replace(script, UiText.FrameScriptArg1, pixels.ToString());
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<string> GetTextByClass(this IFrame frame, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetTextByClass;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<bool> HasElementWithClass(this IFrame frame, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptHasElementWithClass;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> TryClickXPath(this IFrame frame, string xpath)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptTryClickXPath;
        script = Regex.Replace(script, UiText.FrameScriptArg1, xpath);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<int> CountElements(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptCountElements;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return Convert.ToInt32(result.Result);
    }

    public static async Task<string> GetLocationHash(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetLocationHash;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetCookieString(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetCookieString;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetBodyText(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetBodyText;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetPageUrl(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetPageUrl;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetPageLanguage(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetPageLanguage;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetDocumentTitle(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetDocumentTitle;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetUserAgent(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetUserAgent;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetStorageKey(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetStorageKey;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetViewportSize(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetViewportSize;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetScrollPosition(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetScrollPosition;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetSelectionRange(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetSelectionRange;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetElementByAttribute(this IFrame frame, string attribute, string value)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetElementByAttribute;
        script = Regex.Replace(script, UiText.FrameScriptArg1, attribute);
        script = Regex.Replace(script, UiText.FrameScriptArg2, value);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetAttributeByClass(this IFrame frame, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetAttributeByClass;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetTextByClassAndTag(this IFrame frame, string className, string tagName)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetTextByClassAndTag;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        script = Regex.Replace(script, UiText.FrameScriptArg2, tagName);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<bool> TryClickLink(this IFrame frame, string text)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptTryClickLink;
        script = Regex.Replace(script, UiText.FrameScriptArg1, text);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<string> GetDocumentHtml(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetDocumentHtml;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<bool> TryClickTagWithClass(this IFrame frame, string tagName, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptTryClickTagWithClass;
        script = Regex.Replace(script, UiText.FrameScriptArg1, tagName);
        script = Regex.Replace(script, UiText.FrameScriptArg2, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> TagWithClassExists(this IFrame frame, string tagName, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptTagWithClassExists;
        script = Regex.Replace(script, UiText.FrameScriptArg1, tagName);
        script = Regex.Replace(script, UiText.FrameScriptArg2, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> ElementHasAttribute(this IFrame frame, string className, string attributeName)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptElementHasAttribute;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        script = Regex.Replace(script, UiText.FrameScriptArg2, attributeName);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<string> GetValueByClass(this IFrame frame, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetValueByClass;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetAttributeByIdAndClass(this IFrame frame, string id, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetAttributeByIdAndClass;
        script = Regex.Replace(script, UiText.FrameScriptArg1, id);
        script = Regex.Replace(script, UiText.FrameScriptArg2, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<bool> TryClickByClass(this IFrame frame, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptTryClickByClass;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<string> GetFrameHtml(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetFrameHtml;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetFrameUrl(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetFrameUrl;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<string> GetFrameName(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptGetFrameName;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result == null ? "" : result.Result.ToString();
    }

    public static async Task<bool> TryFocusClass(this IFrame frame, string className)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptTryFocusClass;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<int> CountLinks(this IFrame frame)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptCountLinks;
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return Convert.ToInt32(result.Result);
    }

    public static async Task<bool> ScrollClassIntoView(this IFrame frame, string className, string position, bool salesNavigator)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptScrollClassIntoView;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        script = Regex.Replace(script, UiText.FrameScriptArg2, position);
        script = Regex.Replace(script, UiText.FrameScriptArg3, salesNavigator.ToString().ToLower());
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<bool> ScrollClassIntoViewIndexed(this IFrame frame, string className, string index, bool salesNavigator)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptScrollClassIntoViewIndexed;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        script = Regex.Replace(script, UiText.FrameScriptArg2, index);
        script = Regex.Replace(script, UiText.FrameScriptArg3, salesNavigator.ToString().ToLower());
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }

    public static async Task<int> CountClassElements(this IFrame frame, string className, bool salesNavigator)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptCountClassElements;
        script = Regex.Replace(script, UiText.FrameScriptArg1, className);
        script = Regex.Replace(script, UiText.FrameScriptArg2, salesNavigator.ToString().ToLower());
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return Convert.ToInt32(result.Result);
    }

    public static async Task<bool> AttributeMatchesType(this IFrame frame, string path, int position)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        var script = UiText.FrameScriptAttributeMatchesType;
        script = Regex.Replace(script, UiText.FrameScriptArg1, path);
        script = Regex.Replace(script, UiText.FrameScriptArg2, position.ToString());
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return (bool)result.Result;
    }
}
