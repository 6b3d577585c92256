/*
 * Keeps a list of shortcut entries, each holding an ID, the text of a shortcut and an image index,
 * and saves that list to and reads it from an XML file. The file name is set once, in the
 * constructor or by the first load, and SaveToXML and later loads reuse it. Entries are matched by
 * ID through LookForItem. Setting an entry's image index also sets its shortcut text, but values
 * read from XML or passed to the constructor are stored as given.
 */
namespace olTemplatePhrases {
    internal class MappedShortcut {
        private System.Guid _id = System.Guid.NewGuid();
        private string _shortCut = string.Empty;
        private int _imageIndex = -1;
        internal System.Guid ID {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        }
        internal string ShortCut {
            get {
                return _shortCut;
            }
            set {
                _shortCut = value;
            }
        }
        /// <summary>
        /// Each assignment overwrites the shortcut text. Indexes 2 to 10 give Ctrl+Shift+1 to
        /// Ctrl+Shift+9, 11 gives Ctrl+Shift+0 and 12 to 15 give fixed labels. Any other value, -1
        /// included, clears the text. For example, ImageIndex = 11 leaves ShortCut as
        /// "Ctrl+Shift+0".
        /// </summary>
        internal int ImageIndex {
            get {
                return _imageIndex;
            }
            set {
                _imageIndex = value;
                switch (value) {
                    case 2: {
                        _shortCut = "Ctrl+Shift+1";
                        break;
                    }
                    case 3: {
                        _shortCut = "Ctrl+Shift+2";
                        break;
                    }
                    case 4: {
                        _shortCut = "Ctrl+Shift+3";
                        break;
                    }
                    case 5: {
                        _shortCut = "Ctrl+Shift+4";
                        break;
                    }
                    case 6: {
                        _shortCut = "Ctrl+Shift+5";
                        break;
                    }
                    case 7: {
                        _shortCut = "Ctrl+Shift+6";
                        break;
                    }
                    case 8: {
                        _shortCut = "Ctrl+Shift+7";
                        break;
                    }
                    case 9: {
                        _shortCut = "Ctrl+Shift+8";
                        break;
                    }
                    case 10: {
                        _shortCut = "Ctrl+Shift+9";
                        break;
                    }
                    case 11: {
                        _shortCut = "Ctrl+Shift+0";
                        break;
                    }
                    case 12: {
                        _shortCut = "New mail";
                        break;
                    }
                    case 13: {
                        _shortCut = "Reply";
                        break;
                    }
                    case 14: {
                        _shortCut = "Reply to all";
                        break;
                    }
                    case 15: {
                        _shortCut = "Forward";
                        break;
                    }
                    default: {
                        _shortCut = string.Empty;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the fields directly and skips the ImageIndex setter, so the stored shortcut text
        /// need not match what the setter would derive from the index.
        /// </summary>
        internal MappedShortcut(System.Guid id, string shortCut, int imageIndex) {
            _id = id;
            _shortCut = shortCut;
            _imageIndex = imageIndex;
        }
    }
    internal class MappedShortcuts : System.Collections.Generic.List<MappedShortcut> {
        private string _fileName = string.Empty;
        internal MappedShortcuts(string fileName) {
            _fileName = fileName;
        }
        /// <summary>
        /// The name given to the constructor wins, and the argument is used only when no name is
        /// stored yet. If the file doesn't exist, the list is left as it is. Entries are added
        /// after whatever the list already holds.
        /// </summary>
        internal void LoadFromXML(string fileName) {
            if (string.IsNullOrEmpty(_fileName)) {
                _fileName = fileName;
            }
            if (System.IO.File.Exists(_fileName)) {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, external DTDs and entities named in the file are not fetched
                // while loading.
                doc.XmlResolver = null;
                doc.Load(_fileName);
                System.Xml.XmlElement root = doc.DocumentElement;
                // Every child node of the root is read, whatever its element name.
                foreach (System.Xml.XmlNode node in root) {
                    System.Guid id = System.Guid.Empty;
                    // A missing or empty hint gets a new random ID, so that entry's ID differs on
                    // every load until it is saved.
                    if (node.Attributes["hint"] == null) {
                        id = System.Guid.NewGuid();
                    }
                    else if (node.Attributes["hint"].Value == string.Empty) {
                        id = System.Guid.NewGuid();
                    }
                    else {
                        // The Guid constructor accepts the braced uppercase form that SaveToXML
                        // writes, so saved IDs come back unchanged. Text in another form makes it
                        // throw.
                        id = new System.Guid(node.Attributes["hint"].Value);
                    }
                    string shortCut = string.Empty;
                    if (node.Attributes["shortcut"] != null) {
                        shortCut = node.Attributes["shortcut"].Value;
                    }
                    int imageIndex = -1;
                    if (node.Attributes["imageindex"] != null) {
                        // Text that isn't a whole number makes Convert.ToInt32 throw, and the rest
                        // of the file isn't read.
                        imageIndex = System.Convert.ToInt32(node.Attributes["imageindex"].Value);
                    }
                    Add(new MappedShortcut(id, shortCut, imageIndex));
                }
            }
        }
        internal void SaveToXML() {
            // With no file name, nothing is written.
            if (string.IsNullOrEmpty(_fileName)) {
                return;
            }
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            System.Xml.XmlElement root = doc.CreateElement("phrases");
            doc.AppendChild(root);
            doc.InsertBefore(decl, root);
            foreach (MappedShortcut item in this) {
                System.Xml.XmlElement node = doc.CreateElement("item");
                System.Xml.XmlAttribute attr = doc.CreateAttribute("hint");
                // The "B" format wraps the ID in braces, and ToUpper makes the hex digits upper
                // case.
                attr.Value = item.ID.ToString("B").ToUpper();
                node.Attributes.Append(attr);
                attr = doc.CreateAttribute("shortcut");
                attr.Value = item.ShortCut;
                node.Attributes.Append(attr);
                attr = doc.CreateAttribute("imageindex");
                attr.Value = item.ImageIndex.ToString();
                node.Attributes.Append(attr);
                root.AppendChild(node);
            }
            // Only the write is guarded. A failure is sent to the log with its message and doesn't
            // reach the caller.
            try {
                doc.Save(_fileName);
            }
            catch (System.Exception ex) {
                ObroVik.OL.Log.AddException(" #### MappedShortcuts.SaveToXML()", ex.Message);
            }
        }
        internal MappedShortcut LookForItem(System.Guid id) {
            // Find returns the first entry with this ID, or null if none has it.
            return this.Find(delegate(MappedShortcut sc) { return sc.ID == id; });
        }
    }
}
