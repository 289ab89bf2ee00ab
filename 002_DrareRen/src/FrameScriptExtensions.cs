/*
 * Extension methods on a CefSharp IFrame that run a script in that frame and return what the
 * script produced, as a bool, string or int. Every method takes its script text from UiText and
 * the same path through Evaluate: it rejects a null frame with an ArgumentException, puts the
 * caller's values into the script with Regex.Replace, awaits EvaluateScriptAsync, turns a failed
 * evaluation into an Exception carrying the engine's message; the method converts the raw result.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CefSharp;

public static class FrameScriptExtensions
{
    public static async Task<bool> ElementExistsById(this IFrame frame, string id)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptElementExistsById, id);
    }

    public static async Task<bool> ElementExistsByClassName(this IFrame frame, string className)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptElementExistsByClassName, className);
    }

    public static async Task<bool> IsPageLoaded(this IFrame frame)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptIsPageLoaded);
    }

    public static async Task<string> GetTextByXPath(this IFrame frame, string xpath)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetTextByXPath, xpath))?.ToString() ?? "";
    }

    public static async Task<bool> SetInputValue(this IFrame frame, string elementId, string value)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptSetInputValue, elementId, value);
    }

    public static async Task<bool> TryClickById(this IFrame frame, string id)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptTryClickById, id);
    }

    public static async Task<bool> IsFormSubmitted(this IFrame frame)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptIsFormSubmitted);
    }

    public static async Task<bool> CheckDocumentState(this IFrame frame)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptCheckDocumentState);
    }

    public static async Task<bool> IsClassActive(this IFrame frame, string className)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptIsClassActive, className);
    }

    public static async Task<string> GetElementTextById(this IFrame frame, string id)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetElementTextById, id))?.ToString() ?? "";
    }

    public static async Task<string> GetElementValueById(this IFrame frame, string id)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetElementValueById, id))?.ToString() ?? "";
    }

    public static async Task<string> GetFirstTagText(this IFrame frame, string tagName)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetFirstTagText, tagName))?.ToString() ?? "";
    }

    public static async Task<string> GetActiveElementId(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetActiveElementId))?.ToString() ?? "";
    }

    public static async Task<bool> TryClickNestedTag(this IFrame frame, string outerTagName, string innerTagName, string className)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptTryClickNestedTag, outerTagName, innerTagName, className);
    }

    public static async Task<bool> ScrollByPixels(this IFrame frame, int pixels)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptScrollByPixels, pixels.ToString());
    }

    public static async Task<string> GetTextByClass(this IFrame frame, string className)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetTextByClass, className))?.ToString() ?? "";
    }

    public static async Task<bool> HasElementWithClass(this IFrame frame, string className)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptHasElementWithClass, className);
    }

    public static async Task<bool> TryClickXPath(this IFrame frame, string xpath)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptTryClickXPath, xpath);
    }

    public static async Task<int> CountElements(this IFrame frame)
    {
        return Convert.ToInt32(await Evaluate(frame, UiText.FrameScriptCountElements));
    }

    public static async Task<string> GetLocationHash(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetLocationHash))?.ToString() ?? "";
    }

    public static async Task<string> GetCookieString(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetCookieString))?.ToString() ?? "";
    }

    public static async Task<string> GetBodyText(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetBodyText))?.ToString() ?? "";
    }

    public static async Task<string> GetPageUrl(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetPageUrl))?.ToString() ?? "";
    }

    public static async Task<string> GetPageLanguage(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetPageLanguage))?.ToString() ?? "";
    }

    public static async Task<string> GetDocumentTitle(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetDocumentTitle))?.ToString() ?? "";
    }

    public static async Task<string> GetUserAgent(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetUserAgent))?.ToString() ?? "";
    }

    public static async Task<string> GetStorageKey(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetStorageKey))?.ToString() ?? "";
    }

    public static async Task<string> GetViewportSize(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetViewportSize))?.ToString() ?? "";
    }

    public static async Task<string> GetScrollPosition(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetScrollPosition))?.ToString() ?? "";
    }

    public static async Task<string> GetSelectionRange(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetSelectionRange))?.ToString() ?? "";
    }

    public static async Task<string> GetElementByAttribute(this IFrame frame, string attribute, string value)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetElementByAttribute, attribute, value))?.ToString() ?? "";
    }

    public static async Task<string> GetAttributeByClass(this IFrame frame, string className)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetAttributeByClass, className))?.ToString() ?? "";
    }

    public static async Task<string> GetTextByClassAndTag(this IFrame frame, string className, string tagName)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetTextByClassAndTag, className, tagName))?.ToString() ?? "";
    }

    public static async Task<bool> TryClickLink(this IFrame frame, string text)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptTryClickLink, text);
    }

    public static async Task<string> GetDocumentHtml(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetDocumentHtml))?.ToString() ?? "";
    }

    public static async Task<bool> TryClickTagWithClass(this IFrame frame, string tagName, string className)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptTryClickTagWithClass, tagName, className);
    }

    public static async Task<bool> TagWithClassExists(this IFrame frame, string tagName, string className)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptTagWithClassExists, tagName, className);
    }

    public static async Task<bool> ElementHasAttribute(this IFrame frame, string className, string attributeName)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptElementHasAttribute, className, attributeName);
    }

    public static async Task<string> GetValueByClass(this IFrame frame, string className)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetValueByClass, className))?.ToString() ?? "";
    }

    public static async Task<string> GetAttributeByIdAndClass(this IFrame frame, string id, string className)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetAttributeByIdAndClass, id, className))?.ToString() ?? "";
    }

    public static async Task<bool> TryClickByClass(this IFrame frame, string className)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptTryClickByClass, className);
    }

    public static async Task<string> GetFrameHtml(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetFrameHtml))?.ToString() ?? "";
    }

    public static async Task<string> GetFrameUrl(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetFrameUrl))?.ToString() ?? "";
    }

    public static async Task<string> GetFrameName(this IFrame frame)
    {
        return (await Evaluate(frame, UiText.FrameScriptGetFrameName))?.ToString() ?? "";
    }

    public static async Task<bool> TryFocusClass(this IFrame frame, string className)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptTryFocusClass, className);
    }

    public static async Task<int> CountLinks(this IFrame frame)
    {
        return Convert.ToInt32(await Evaluate(frame, UiText.FrameScriptCountLinks));
    }

    public static async Task<bool> ScrollClassIntoView(this IFrame frame, string className, string position, bool salesNavigator)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptScrollClassIntoView, className, position, salesNavigator.ToString().ToLower());
    }

    public static async Task<bool> ScrollClassIntoViewIndexed(this IFrame frame, string className, string index, bool salesNavigator)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptScrollClassIntoViewIndexed, className, index, salesNavigator.ToString().ToLower());
    }

    public static async Task<int> CountClassElements(this IFrame frame, string className, bool salesNavigator)
    {
        return Convert.ToInt32(await Evaluate(frame, UiText.FrameScriptCountClassElements, className, salesNavigator.ToString().ToLower()));
    }

    public static async Task<bool> AttributeMatchesType(this IFrame frame, string path, int position)
    {
        return (bool)await Evaluate(frame, UiText.FrameScriptAttributeMatchesType, path, position.ToString());
    }

    // The one path every helper takes: rejects a null frame, puts the caller's values into the
    // script in place of FrameScriptArg1, 2, 3 with Regex.Replace, runs it and turns a failed
    // evaluation into an Exception carrying the engine's message.
    static async Task<object> Evaluate(IFrame frame, string script, params string[] values)
    {
        if (frame == null)
        {
            throw new ArgumentException(UiText.FrameScriptNullFrame, UiText.FrameScriptFrameParam);
        }

        string[] placeholders = { UiText.FrameScriptArg1, UiText.FrameScriptArg2, UiText.FrameScriptArg3 };
        for (int i = 0; i < values.Length; i++)
        {
            script = Regex.Replace(script, placeholders[i], m => values[i]);
        }
        var result = await frame.EvaluateScriptAsync(script, UiText.FrameScriptUrl, 1);
        if (!result.Success)
        {
            throw new Exception(result.Message);
        }
        return result.Result;
    }
}
