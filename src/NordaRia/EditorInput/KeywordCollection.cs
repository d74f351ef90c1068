using System;
using System.Collections;
using System.Collections.Generic;

namespace NordaRia.EditorInput
{
    /// <summary>
    /// The keywords of a prompt, in the order they were added. The host takes them as one list:
    /// the local names, then "_", then the global names in the same order.
    /// </summary>
    public sealed class KeywordCollection : IEnumerable
    {
        private List<Keyword> mKeywords = new List<Keyword>();
        private string mDefault;

        public void Add(string globalName, string localName, string displayName, bool visible, bool enabled)
        {
            Keyword keyword = new Keyword(this);
            keyword.GlobalName = globalName;
            keyword.LocalName = localName;
            keyword.DisplayName = displayName;
            keyword.Visible = visible;
            keyword.Enabled = enabled;
            mKeywords.Add(keyword);
        }

        public string Default
        {
            get { return mDefault; }
            set { mDefault = value; }
        }

        public int Count
        {
            get { return mKeywords.Count; }
        }

        public Keyword this[int index]
        {
            get { return mKeywords[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return mKeywords.GetEnumerator();
        }

        /// <summary>
        /// The list the host's gcedInitGet takes, for example "Yes No _ Y N"; null when empty.
        /// </summary>
        internal string GetKeywordList()
        {
            if (mKeywords.Count == 0)
                return null;
            string locals = "";
            string globals = "";
            foreach (Keyword keyword in mKeywords)
            {
                locals += keyword.LocalName + " ";
                globals += " " + keyword.GlobalName;
            }
            return locals + "_" + globals;
        }

        /// <summary>
        /// The keywords of a host's list, as GetKeywordList writes it (local names are also shown).
        /// </summary>
        internal static KeywordCollection FromKeywordList(string list)
        {
            KeywordCollection keywords = new KeywordCollection();
            string[] names = (list ?? "").Split(' ');
            int split = Array.IndexOf(names, "_");
            for (int i = 0; i < split; i++)
                keywords.Add(names[split + 1 + i], names[i], names[i], true, true);
            return keywords;
        }
    }
}
