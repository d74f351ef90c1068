/*
 * Supports keyword prompts for editor input. Keyword holds one keyword's names and flags and
 * refuses changes once IsReadOnly is set. PromptParser splits a prompt such as "Pick [Yes/No]
 * <Yes>:" into its text, a KeywordCollection, and a default taken from the angle brackets. The
 * collection pairs the bracketed local names, in order, with a space-separated list of global
 * names. EditorUtilities maps native prompt status codes to PromptStatus, and PromptResult pairs
 * such a status with a string result.
 */
using System;

namespace NordaRia.EditorInput {
  public sealed class Keyword {
    private bool mbVisible;
    private bool mbEnabled;
    private bool mbReadOnly;
    private string mStringLocalName;
    private string mStringGlobalName;
    private string mStringDisplayName;
    private KeywordCollection mParent;

    /// <summary>
    /// Starts writable, with both flags false and all names null.
    /// </summary>
    internal Keyword(KeywordCollection parent) {
      mParent = parent;
      mbReadOnly = false;
    }

    /// <summary>
    /// Every setter here repeats the same read-only check and throws FormatException when it fails.
    /// </summary>
    public bool Enabled {
      get { return mbEnabled; }
      set {
        if (mbReadOnly) {
          throw new FormatException("The Keyword is Read only");
        }
        mbEnabled = value;
      }
    }

    public bool Visible {
      get { return mbVisible; }
      set {
        if (mbReadOnly) {
          throw new FormatException("The Keyword is Read only");
        }
        mbVisible = value;
      }
    }

    /// <summary>
    /// Once the flag is true this setter throws as well, so it can never be cleared.
    /// </summary>
    public bool IsReadOnly {
      get { return mbReadOnly; }
      set {
        if (mbReadOnly) {
          throw new FormatException("The Keyword is Read only");
        }
        mbReadOnly = value;
      }
    }

    public string DisplayName {
      get { return mStringDisplayName; }
      set {
        if (mbReadOnly) {
          throw new FormatException("The Keyword is Read only");
        }
        mStringDisplayName = value;
      }
    }

    public string GlobalName {
      get { return mStringGlobalName; }
      set {
        if (mbReadOnly) {
          throw new FormatException("The Keyword is Read only");
        }
        mStringGlobalName = value;
      }
    }

    public string LocalName {
      get { return mStringLocalName; }
      set {
        if (mbReadOnly) {
          throw new FormatException("The Keyword is Read only");
        }
        mStringLocalName = value;
      }
    }

    private void throwIfReadOnly() {
      if (mbReadOnly) {
        throw new FormatException("The Keyword is Read only");
      }
    }
  }

  internal class PromptParser {
    protected string mPrompt;
    protected KeywordCollection mKeywords;

    public PromptParser() {
    }

    /// <summary>
    /// Both arguments must be non-null, since Trim is called on them. For example, "Pick [Yes/No]"
    /// with globals "Y N" adds Y/Yes and N/No, using the local name as the display name too. A
    /// missing or empty [...] part, or differing counts, throws ArgumentException.
    /// </summary>
    internal void Parse(string promptAndKeywords, string globalKeywords) {
      promptAndKeywords = promptAndKeywords.Trim();
      globalKeywords = globalKeywords.Trim();
      // The stored prompt keeps its bracketed parts unchanged.
      mPrompt = promptAndKeywords;
      string localKeywords = LastBracketedString(promptAndKeywords, (sbyte)'[', (sbyte)']');
      string defaultKeyword = LastBracketedString(promptAndKeywords, (sbyte)'<', (sbyte)'>');
      if (null != localKeywords && localKeywords.Length != 0) {
        // Only single spaces separate global names, so two spaces in a row produce an empty name
        // and change the count.
        string[] globalNames = globalKeywords.Trim().Split(new Char[] {' '});
        string[] localNames = ParseLocalKeyword(localKeywords);
        if (localNames.Length != globalNames.Length) {
          throw new System.ArgumentException();
        }
        this.mKeywords = new KeywordCollection();
        for (int i = 0; i < localNames.Length; i++) {
          string localName = localNames[i];
          this.mKeywords.Add(globalNames[i], localName, localName, true, true);
        }
        // A default from <...> is applied only when keywords were found.
        if (defaultKeyword != null) {
          this.mKeywords.Default = defaultKeyword;
          return;
        }
      }
      else {
        throw new System.ArgumentException();
      }
    }

    internal string Prompt {
      get { return this.mPrompt; }
    }

    internal KeywordCollection Keywords {
      get { return this.mKeywords; }
    }

    /// <summary>
    /// Splits on single spaces only, so tabs stay inside entries.
    /// </summary>
    protected static string[] SplitByWhitespace(string text) {
      text = text.Trim();
      return text.Split(new Char[] { ' ' });
    }

    /// <summary>
    /// Scans from the end: endIndex becomes the last endChar and startIndex the nearest startChar
    /// before it, so "A [x] [y/z]" with '[' and ']' gives "y/z". It returns null when either
    /// character is missing or nothing lies between them, so "[]" gives null rather than an empty
    /// string.
    /// </summary>
    protected static string LastBracketedString(string text, sbyte startChar, sbyte endChar) {
      int startIndex = -1;
      int endIndex = -1;
      for (int i = text.Length - 1; i >= 0; i--) {
        if (text[i] == endChar) {
          if (endIndex == -1) {
            endIndex = i;
          }
        }
        // The i < endIndex test matters only when startChar equals endChar, so that one position
        // can't serve as both.
        if ((text[i] == startChar) && (startIndex == -1) && (endIndex != -1)) {
          if (i < endIndex) {
            startIndex = i;
          }
        }
      }
      if ((startIndex != -1) && (endIndex != -1)) {
        int length = endIndex - startIndex;
        if (length >= 2) {
          return text.Substring(startIndex + 1, length - 1);
        }
      }
      return null;
    }

    /// <summary>
    /// "Yes/No" gives two names, but "Yes / No" gives four, two of them empty, because empty
    /// entries are kept.
    /// </summary>
    protected static string[] ParseLocalKeyword(string localKeywords) {
      char[] separator = new char[] { '/', ' ' };
      return localKeywords.Split(separator);
    }
  }

  internal class EditorUtilities {
    public EditorUtilities() {
    }

    /// <summary>
    /// Any value other than the five listed ones becomes PromptStatus.Other.
    /// </summary>
    public static PromptStatus translateGrxPromptStatus(Oda.PromptStatus @in) {
      switch (@in) {
        case Oda.PromptStatus.Keyword:
          return PromptStatus.Keyword;

        case Oda.PromptStatus.Cancel:
          return PromptStatus.Cancel;

        case Oda.PromptStatus.Error:
          return PromptStatus.Error;

        case Oda.PromptStatus.None:
          return PromptStatus.None;

        case Oda.PromptStatus.OK:
          return PromptStatus.OK;

        default:
          return PromptStatus.Other;
      }
    }

    /// <summary>
    /// Casts the raw int to Oda.PromptStatus first, so unknown codes also map to Other.
    /// </summary>
    public static PromptStatus translateReturnCode(int @in) {
      return translateGrxPromptStatus((Oda.PromptStatus)@in);
    }
  }

  public class PromptResult {
    private PromptStatus mStatus;
    private string mStringResult;

    internal PromptResult(PromptStatus status, string result) {
      mStatus = status;
      mStringResult = result;
    }

    internal PromptResult(int retcode, string stringResult) {
      mStatus = EditorUtilities.translateReturnCode(retcode);
      mStringResult = stringResult;
    }

    /// <summary>
    /// Copies the native zero-terminated character string into a new managed string.
    /// </summary>
    unsafe internal PromptResult(Oda.PromptStatus retcode, char* stringResult) {
      mStatus = EditorUtilities.translateGrxPromptStatus(retcode);
      mStringResult = new String(stringResult);
    }

    /// <summary>
    /// Formats as "(status,result)", for example "(OK,Yes)". A null result prints as nothing after
    /// the comma, and the parameterless ToString passes a null provider.
    /// </summary>
    public virtual string ToString(System.IFormatProvider provider) {
      return String.Format(provider, "({0},{1})", new object[] { mStatus,
        mStringResult });
    }

    public override string ToString() {
      return ToString(null);
    }

    public string StringResult {
      get { return mStringResult; }
      set { mStringResult = value; }
    }

    public PromptStatus Status {
      get { return mStatus; }
      set { mStatus = value; }
    }

    internal void SetStatus(PromptStatus val) {
      mStatus = val;
    }

    internal void SetStringResult(string val) {
      mStringResult = val;
    }

    virtual internal void SetValue(Object val) {
    }
  }
}
