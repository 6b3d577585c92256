namespace DevExpress.UserSkins {
    /// <summary>
    /// Holds five fixed string pairs, each returned as a two-element array whose second entry is
    /// the first in lower case with a trailing period.
    /// </summary>
    public class ABSkin2015 {
        public ABSkin2015() {
        }
        public string[] SkinInfo1 {
            get {
                // Each read builds a new array, so changing the returned elements leaves later
                // reads unchanged.
                return new string[] { "Blue_buttons", "blue_buttons." };
            }
        }
        public string[] SkinInfo2 {
            get {
                return new string[] { "White_buttons", "white_buttons." };
            }
        }
        public string[] SkinInfo3 {
            get {
                return new string[] { "Blue_120", "blue_120." };
            }
        }
        public string[] SkinInfo4 {
            get {
                return new string[] { "Blue_144", "blue_144." };
            }
        }
        public string[] SkinInfo5 {
            get {
                // Index 0 is "Blue_192" and index 1 is "blue_192.".
                return new string[] { "Blue_192", "blue_192." };
            }
        }
    }
}
