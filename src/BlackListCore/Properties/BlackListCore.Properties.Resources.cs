/*
 * Exposes the assembly's embedded resources as typed static properties: images come back as
 * Bitmap, binary entries as byte[] and text as string. Each property asks one lazily created
 * ResourceManager for an entry by its key, passes the shared Culture value, and casts the result
 * to the declared type. Culture is static state shared by all getters, so setting it changes what
 * every later read returns; while it is null, lookups follow the current thread's UI culture. Only
 * the manager is kept here, not the values, so every property read calls the manager again.
 */
namespace BlackListCore.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class Resources {
        /// <summary>
        /// Holds the single manager shared by every property; it stays null until the first read of
        /// ResourceManager creates it.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Culture passed to every lookup; null means ResourceManager picks the current thread's
        /// CurrentUICulture at each call, so the result can differ per thread.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        /// <summary>
        /// Needs no setup because all state is static; instances carry nothing of their own.
        /// </summary>
        internal Resources() {
        }
        /// <summary>
        /// Gives the shared manager, creating it on first use so that no resource lookup work
        /// happens until some property is actually read.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // If two threads both see null here, each builds a manager and one assignment
                // wins; both are built from the same base name and assembly.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resources file's manifest name,
                    // namespace plus file name without extension, or every lookup fails with
                    // MissingManifestResourceException at run time.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BlackListCore.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                // After the first call this returns the same instance every time, since nothing
                // here resets the field.
                return resourceMan;
            }
        }
        /// <summary>
        /// Setting this affects every property below at once, because they all read the same static
        /// field rather than taking a culture argument.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // A value set here stays in effect for every thread until changed again, unlike
            // CurrentUICulture, which is per thread.
            set {
                resourceCulture = value;
            }
        }
        internal static System.Drawing.Bitmap a {
            get {
                // Every Bitmap property follows this shape: GetObject looks the key up, falling
                // back from the given culture to neutral resources, and returns null if no entry
                // exists.
                object obj = ResourceManager.GetObject("a", resourceCulture);
                // A missing entry yields null, since casting null succeeds; an entry stored under
                // this key with a type other than Bitmap throws InvalidCastException here instead.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap a1 {
            get {
                object obj = ResourceManager.GetObject("a1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap warning_photo {
            get {
                object obj = ResourceManager.GetObject("warning_photo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap attach {
            get {
                object obj = ResourceManager.GetObject("attach", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static byte[] ba {
            get {
                // Binary entries use the same GetObject path as the images; only the cast target
                // changes.
                object obj = ResourceManager.GetObject("ba", resourceCulture);
                // As with the images, a missing key gives null rather than an empty array, so
                // callers reading Length must check for null first.
                return ((byte[])(obj));
            }
        }
        internal static byte[] bal_sch {
            get {
                object obj = ResourceManager.GetObject("bal_sch", resourceCulture);
                return ((byte[])(obj));
            }
        }
        /// <summary>
        /// The property name differs from the key "1" because a C# identifier cannot start with a
        /// digit; renaming the property is harmless, but the key string must stay as stored.
        /// </summary>
        internal static System.Drawing.Bitmap a_1 {
            get {
                object obj = ResourceManager.GetObject("1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rep_trash {
            get {
                object obj = ResourceManager.GetObject("rep_trash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap id_red {
            get {
                // The key keeps its hyphen while the property uses an underscore, since hyphens
                // are not allowed in identifiers; car_syringes, auth_back, auth_part1, auth_part2
                // and info_warning are mapped the same way.
                object obj = ResourceManager.GetObject("id-red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string get_prev {
            get {
                // GetString returns null for a missing key and throws InvalidOperationException if
                // the entry exists but is not a string, so a non-text entry under a text key fails
                // here and not at the caller.
                return ResourceManager.GetString("get_prev", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap car_syringes {
            get {
                // A search for the property name will not find "car-syringes" in the resx; search
                // for the hyphenated key instead.
                object obj = ResourceManager.GetObject("car-syringes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btnExcl {
            get {
                object obj = ResourceManager.GetObject("btnExcl", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap idea {
            get {
                object obj = ResourceManager.GetObject("idea", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap placehold_fio {
            get {
                object obj = ResourceManager.GetObject("placehold_fio", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap placehold_id {
            get {
                object obj = ResourceManager.GetObject("placehold_id", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap placehold_doc {
            get {
                object obj = ResourceManager.GetObject("placehold_doc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap white_o {
            get {
                object obj = ResourceManager.GetObject("white_o", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap clipart_poly_atom {
            get {
                object obj = ResourceManager.GetObject("clipart_poly_atom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rep_photo {
            get {
                object obj = ResourceManager.GetObject("rep_photo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rep_time {
            get {
                object obj = ResourceManager.GetObject("rep_time", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap auth_back {
            get {
                // Renaming the resx entry "auth-back" without updating this key string makes the
                // property return null silently rather than fail at build time.
                object obj = ResourceManager.GetObject("auth-back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btnSetPost {
            get {
                object obj = ResourceManager.GetObject("btnSetPost", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btnAlarm {
            get {
                object obj = ResourceManager.GetObject("btnAlarm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap search {
            get {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string get_next {
            get {
                // Text entries with a culture-specific resx are resolved through the shared
                // Culture, so the same property can return different text after Culture is set.
                return ResourceManager.GetString("get_next", resourceCulture);
            }
        }
        internal static string insert_prev {
            get {
                return ResourceManager.GetString("insert_prev", resourceCulture);
            }
        }
        internal static string insert_attach {
            get {
                return ResourceManager.GetString("insert_attach", resourceCulture);
            }
        }
        internal static string load_doc {
            get {
                return ResourceManager.GetString("load_doc", resourceCulture);
            }
        }
        internal static string text5 {
            get {
                return ResourceManager.GetString("text5", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap auth_part1 {
            get {
                // auth_part1 and auth_part2 are separate lookups; nothing here ties them together,
                // so each may resolve from a different culture if Culture changes between the two
                // reads.
                object obj = ResourceManager.GetObject("auth-part1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap auth_part2 {
            get {
                object obj = ResourceManager.GetObject("auth-part2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap info_warning {
            get {
                object obj = ResourceManager.GetObject("info-warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap sound_mute {
            get {
                object obj = ResourceManager.GetObject("sound_mute", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap login_pic {
            get {
                object obj = ResourceManager.GetObject("login_pic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap clipart_atom {
            get {
                object obj = ResourceManager.GetObject("clipart_atom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btnSetParam {
            get {
                object obj = ResourceManager.GetObject("btnSetParam", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btnItem {
            get {
                object obj = ResourceManager.GetObject("btnItem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string text6 {
            get {
                return ResourceManager.GetString("text6", resourceCulture);
            }
        }
        internal static string text7 {
            get {
                return ResourceManager.GetString("text7", resourceCulture);
            }
        }
        internal static string text8 {
            get {
                return ResourceManager.GetString("text8", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap btnSay {
            get {
                object obj = ResourceManager.GetObject("btnSay", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btnUser {
            get {
                object obj = ResourceManager.GetObject("btnUser", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btnMan {
            get {
                object obj = ResourceManager.GetObject("btnMan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string text9 {
            get {
                return ResourceManager.GetString("text9", resourceCulture);
            }
        }
        internal static string text10 {
            get {
                return ResourceManager.GetString("text10", resourceCulture);
            }
        }
        internal static string text11 {
            get {
                return ResourceManager.GetString("text11", resourceCulture);
            }
        }
        internal static string text12 {
            get {
                return ResourceManager.GetString("text12", resourceCulture);
            }
        }
        internal static string text13 {
            get {
                return ResourceManager.GetString("text13", resourceCulture);
            }
        }
        internal static string text14 {
            get {
                return ResourceManager.GetString("text14", resourceCulture);
            }
        }
        internal static string text15 {
            get {
                return ResourceManager.GetString("text15", resourceCulture);
            }
        }
        internal static string text16 {
            get {
                return ResourceManager.GetString("text16", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap btnAdd {
            get {
                // The button images from here to btnEdit each go through the same null-or-cast
                // path; none is checked for null before being returned.
                object obj = ResourceManager.GetObject("btnAdd", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btnAccept {
            get {
                object obj = ResourceManager.GetObject("btnAccept", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btnEdit {
            get {
                object obj = ResourceManager.GetObject("btnEdit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string text17 {
            get {
                return ResourceManager.GetString("text17", resourceCulture);
            }
        }
        internal static string text18 {
            get {
                return ResourceManager.GetString("text18", resourceCulture);
            }
        }
        internal static string text19 {
            get {
                return ResourceManager.GetString("text19", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap sundelete {
            get {
                object obj = ResourceManager.GetObject("sundelete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap edit2 {
            get {
                object obj = ResourceManager.GetObject("edit2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap rar {
            get {
                object obj = ResourceManager.GetObject("rar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static byte[] Image1 {
            get {
                // Report template of the first "acuse"; absent from the embedded table, so null
                // (the attachment is then stored without data).
                object obj = ResourceManager.GetObject("Image1", resourceCulture);
                // Callers get the raw array handed back by the manager, so this getter offers no
                // guarantee that it is fresh; treat it as read-only unless a copy is made.
                return ((byte[])(obj));
            }
        }
        internal static byte[] Image2 {
            get {
                // Same lookup as Image1 under its own key; a null result here is independent of
                // whether Image1 resolves.
                object obj = ResourceManager.GetObject("Image2", resourceCulture);
                return ((byte[])(obj));
            }
        }
        internal static string ScriptDOFGeneral69B {
            get {
                // The three ScriptDOFGeneral69B* entries are embedded with empty text, which makes
                // the report use its DAL query instead.
                return ResourceManager.GetString("ScriptDOFGeneral69B", resourceCulture);
            }
        }
        internal static string ScriptDOFGeneral69BTotal {
            get {
                // Each of the three script keys is read on its own, so a caller needing all three
                // gets them from three separate manager calls under whatever Culture is set at
                // each moment.
                return ResourceManager.GetString("ScriptDOFGeneral69BTotal", resourceCulture);
            }
        }
        internal static string ScriptDOFGeneral69BTotalAV {
            get {
                // Last property; adding an entry to the resx gives a new getter of this same
                // shape, picking Bitmap, byte[] or GetString by the entry's stored type.
                return ResourceManager.GetString("ScriptDOFGeneral69BTotalAV", resourceCulture);
            }
        }
    }
}
