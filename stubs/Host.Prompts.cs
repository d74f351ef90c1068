// Host stand-in: the host's command line prompts. gcedInitGet sets the keywords of the next prompt;
// each gcedGet* function reads the answer from the command line and parses it as its kind asks,
// telling the document's input context reactors before and after; gcedGetInput hands on the
// keyword typed at the last prompt; gcedGetFileName reads a file name.
using System;
using System.Globalization;
using System.IO;
using NordaRia.Geometry;

internal static partial class NativeMethods
{
    internal static unsafe void gcedInitGet(int controlBits, char* keywordList) => Host.InitGet(keywordList == null ? null : new string(keywordList));

    internal static unsafe int gcedGetPoint(OdGePoint3d* basePoint, char* prompt, OdGePoint3d* result) => Host.GetPoint(GcEdPromptKind.Point, basePoint, prompt, result);
    internal static unsafe int gcedGetCorner(OdGePoint3d* basePoint, char* prompt, OdGePoint3d* result) => Host.GetPoint(GcEdPromptKind.Corner, basePoint, prompt, result);
    internal static unsafe int gcedGetString(char* prompt, char* result, int length) => Host.GetText(GcEdPromptKind.String, prompt, result, length);
    internal static unsafe int gcedGetKword(char* prompt, char* result, int length) => Host.GetText(GcEdPromptKind.Keyword, prompt, result, length);
    internal static unsafe int gcedGetReal(char* prompt, double* result) => Host.GetNumber(GcEdPromptKind.Real, prompt, result);
    internal static unsafe int gcedGetDist(char* prompt, double* result) => Host.GetNumber(GcEdPromptKind.Distance, prompt, result);
    internal static unsafe int gcedGetAngle(char* prompt, double* result) => Host.GetNumber(GcEdPromptKind.Angle, prompt, result);

    internal static unsafe int gcedGetInt(char* prompt, int* result)
    {
        double value;
        int status = Host.GetNumber(GcEdPromptKind.Integer, prompt, &value);
        *result = (int)value;
        return status;
    }

    internal static unsafe void gcedGetInput(char* result, int length) => Host.CopyText(Host.LastKeyword, result, length);

    /// <summary>For an open prompt (flag 65536) a file that does not exist is refused with Error.</summary>
    internal static unsafe int gcedGetFileName(char* title, int flags, char* result, int length)
    {
        string name;
        Oda.PromptStatus status = Host.Read(new string(title), null, out name);
        if (status == Oda.PromptStatus.OK && (flags & 65536) != 0 && !File.Exists(name))
            status = Oda.PromptStatus.Error;
        Host.CopyText(status == Oda.PromptStatus.OK ? name : "", result, length);
        return (int)status;
    }
}

internal static partial class Host
{
    private static string s_keywordList;

    /// <summary>The global name of the keyword typed at the last prompt; empty when none was.</summary>
    public static string LastKeyword = "";

    /// <summary>Each point typed for a point, corner, distance or angle prompt; retry asks again.</summary>
    static partial void InputPointTaken(HostDocument doc, ref Point3d point, ref bool retry);

    public static void InitGet(string keywordList) { s_keywordList = keywordList; }

    /// <summary>Parses "x,y" or "x,y,z".</summary>
    public static bool TryParsePoint(string text, out Point3d p)
    {
        p = default(Point3d);
        string[] parts = text.Split(',');
        double[] c = new double[3];
        if (parts.Length < 2 || parts.Length > 3)
            return false;
        for (int i = 0; i < parts.Length; i++)
            if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out c[i]))
                return false;
        p = new Point3d(c[0], c[1], c[2]);
        return true;
    }

    /// <summary>
    /// Reads one answer: Cancel at the end of input or for *Cancel*, None when empty, Keyword (the
    /// line becomes its global name) when it names a keyword of the list "locals _ globals" by its
    /// local or global name (in any case), OK otherwise.
    /// </summary>
    public static Oda.PromptStatus Read(string prompt, string keywordList, out string line)
    {
        line = Ask(prompt);
        if (line == null || line == "*Cancel*")
            return Oda.PromptStatus.Cancel;
        if (line.Length == 0)
            return Oda.PromptStatus.None;
        string[] names = (keywordList ?? "").Split(' ');
        int split = Array.IndexOf(names, "_");
        for (int i = 0; i < split; i++)
        {
            if (string.Equals(line, names[i], StringComparison.OrdinalIgnoreCase) || string.Equals(line, names[split + 1 + i], StringComparison.OrdinalIgnoreCase))
            {
                line = names[split + 1 + i];
                return Oda.PromptStatus.Keyword;
            }
        }
        return Oda.PromptStatus.OK;
    }

    /// <summary>
    /// One prompt of the given kind, with the keywords of the last gcedInitGet. A number answers an
    /// integer, real, distance or angle prompt (an angle is typed in degrees, kept in radians); a
    /// point answers a point or corner prompt, and a distance or angle prompt with a second point
    /// (its distance from, or angle to, the first). Any other text is an Error, except for a
    /// string prompt, which takes it, and a keyword prompt, which takes only a keyword (with OK).
    /// </summary>
    private static unsafe Oda.PromptStatus Prompt(GcEdPromptKind kind, char* prompt, OdGePoint3d* basePoint, out Point3d point, out double value, out string text)
    {
        string list = s_keywordList;
        s_keywordList = null;
        HostDocument doc = ActiveDocument;
        fixed (char* keywords = list)
            foreach (IntPtr r in InputContextReactors(doc))
                Module1.OnBeginGet((NordaRia.EditorInput.GcMgInputContextReactor*)r, kind, prompt, keywords, basePoint);
        bool haveFirst = false;
        Point3d first = default(Point3d);
        point = default(Point3d);
        value = 0;
        Oda.PromptStatus status;
        while (true)
        {
            status = Read(haveFirst ? "Second point: " : new string(prompt), list, out text);
            if (status != Oda.PromptStatus.OK || kind == GcEdPromptKind.String)
                break;
            if (kind == GcEdPromptKind.Keyword)
            {
                status = Oda.PromptStatus.Error;
                break;
            }
            if (!haveFirst && TryParseNumber(kind, text, out value))
                break;
            if (kind == GcEdPromptKind.Integer || kind == GcEdPromptKind.Real || !TryParsePoint(text, out point))
            {
                status = Oda.PromptStatus.Error;
                break;
            }
            bool retry = false;
            InputPointTaken(doc, ref point, ref retry);
            if (retry)
                continue;
            if (kind >= GcEdPromptKind.Distance && !haveFirst)
            {
                first = point;
                haveFirst = true;
                continue;
            }
            if (kind == GcEdPromptKind.Distance)
                value = first.DistanceTo(point);
            else if (kind == GcEdPromptKind.Angle)
                value = (Math.Atan2(point.Y - first.Y, point.X - first.X) + 2 * Math.PI) % (2 * Math.PI);
            break;
        }
        if (status == Oda.PromptStatus.Keyword && kind == GcEdPromptKind.Keyword)
            status = Oda.PromptStatus.OK;
        LastKeyword = status == Oda.PromptStatus.Keyword ? text : "";
        string handed = status == Oda.PromptStatus.Keyword || kind == GcEdPromptKind.String || kind == GcEdPromptKind.Keyword ? text ?? "" : null;
        OdGePoint3d p = new OdGePoint3d { x = point.X, y = point.Y, z = point.Z };
        fixed (char* t = handed)
            foreach (IntPtr r in InputContextReactors(doc))
                Module1.OnEndGet((NordaRia.EditorInput.GcMgInputContextReactor*)r, kind, status, &p, value, t);
        text = handed;
        return status;
    }

    private static bool TryParseNumber(GcEdPromptKind kind, string text, out double value)
    {
        int i;
        if (kind == GcEdPromptKind.Integer)
        {
            bool ok = int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i);
            value = i;
            return ok;
        }
        if (kind == GcEdPromptKind.Point || kind == GcEdPromptKind.Corner || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            value = 0;
            return false;
        }
        if (kind == GcEdPromptKind.Angle)
            value = value * Math.PI / 180;
        return true;
    }

    public static unsafe int GetPoint(GcEdPromptKind kind, OdGePoint3d* basePoint, char* prompt, OdGePoint3d* result)
    {
        Point3d point;
        double value;
        string text;
        Oda.PromptStatus status = Prompt(kind, prompt, basePoint, out point, out value, out text);
        *result = new OdGePoint3d { x = point.X, y = point.Y, z = point.Z };
        return (int)status;
    }

    public static unsafe int GetNumber(GcEdPromptKind kind, char* prompt, double* result)
    {
        Point3d point;
        string text;
        Oda.PromptStatus status = Prompt(kind, prompt, null, out point, out *result, out text);
        return (int)status;
    }

    public static unsafe int GetText(GcEdPromptKind kind, char* prompt, char* result, int length)
    {
        Point3d point;
        double value;
        string text;
        Oda.PromptStatus status = Prompt(kind, prompt, null, out point, out value, out text);
        CopyText(text, result, length);
        return (int)status;
    }

    /// <summary>Copies text into a buffer of length characters, cut to fit, zero-terminated.</summary>
    public static unsafe void CopyText(string text, char* result, int length)
    {
        int n = Math.Min(text.Length, length - 1);
        for (int i = 0; i < n; i++)
            result[i] = text[i];
        result[n] = '\0';
    }
}
