/*
 * Plain data holders for downloadable content, with no logic of their own. A Patch owns its
 * FileEntry list and the ids it requires, and also keeps two Btn references. NewsItem keeps a hit
 * rectangle beside its text and link.
 */
using System.Collections.Generic;
namespace EvbeLia {
    internal class FileEntry {
        public string path;
        public string asset;
        public string md5;
        public string lang;
        public long size;
        public bool keep;
    }

    internal class Patch {
        public string id;
        public string name;
        public string desc;
        public string run;
        public bool autorun;
        public long size;
        /// <summary>
        /// Both lists start empty, so callers can add to or iterate them without null checks.
        /// </summary>
        public List<string> requires = new List<string>();
        public List<FileEntry> files = new List<FileEntry>();
        public Btn toggle;
        public Btn runBtn;
    }

    internal class NewsItem {
        public string date;
        public string title;
        public string text;
        public string url;
        public System.Drawing.Rectangle hit;
    }

    internal class LinkItem {
        public string name;
        public string url;
        public string icon;
    }
}
