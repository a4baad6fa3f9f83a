/*
 * Loads localized strings from XML files and applies them to registered Windows Forms controls by
 * reflection. One shared instance holds the current culture, a directory of per-culture XML files
 * and weak references to registered controls; LoadDirectory must run before lookups return text or
 * controls are updated. A culture's dictionary layers default.xml, then the neutral culture file,
 * then the specific culture file, with a user language file in the application data folder merged
 * at each level, and is cached per culture until the culture, directory or user file changes. Keys
 * such as TypeName.Property or TypeName.Child.Property are matched against each control's type
 * chain and written to the named property or field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Drawing;
using System.Threading;
using Microsoft.Win32;

namespace SydeLio
{
    public class Localizer
    {
        /// <summary>
        /// Starts with the invariant culture, whose Name is empty, so until ChangeLanguage runs a
        /// loaded directory yields only default.xml plus the user file.
        /// </summary>
        private static Localizer _localizer = new Localizer(CultureInfo.InvariantCulture);

        public static Localizer Instance
        {
            get
            {
                return _localizer;
            }
        }

        /// <summary>
        /// Keyed by the control's hash code, so a later control with an equal hash code replaces
        /// the earlier entry; weak references let controls be collected without unregistering, and
        /// control_Disposed removes entries.
        /// </summary>
        private Dictionary<int, WeakReference> _controls = new Dictionary<int, WeakReference>();
        private CultureInfo _culture = null;
        private string _directory;
        private string regkey = @"HKEY_CURRENT_USER\Software\LorriVex\SydeLio"; //Software key

        public Localizer(CultureInfo culture)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("_culture");
            }
            _culture = culture;
        }

        public string CultureName
        {
            get { return _culture.Name; }
        }

        public void LoadDirectory(string directory)
        {
            if (directory == null)
                throw new ArgumentNullException("directory");

            if (!Directory.Exists(directory))
                throw new Exception(directory + " not found!");

            _directory = directory;

            // Clearing the cache makes the next lookup re-read the files from the new directory;
            // ApplySettings then refreshes every live registered control.
            _resources = null;
            ApplySettings();
        }

        public void ImportLanguageFile(string filename)
        {
            // Overwrites any existing user file; the cache is cleared because that file is merged
            // into every culture's dictionary.
            File.Copy(filename, LanguageFilePath, true);
            _resources = null;
            ApplySettings();
        }

        public void ClearLanguageFile()
        {
            // Unlike import, this neither clears the cache nor reapplies, so already loaded
            // strings stay in use until the next reload.
            if (File.Exists(LanguageFilePath))
            {
                File.Delete(LanguageFilePath);
            }
        }

        public void LoadLanguage()
        {
            string culture = (string)Registry.GetValue(regkey, "Culture", "");
            // Registry.GetValue returns null when the key itself is missing and the "" default
            // when only the value is missing; both fall back to the thread's UI culture.
            if (string.IsNullOrEmpty(culture))
            {
                this.ChangeLanguage(Thread.CurrentThread.CurrentUICulture);
            }
            else
            {
                this.ChangeLanguage(CultureInfo.GetCultureInfo(culture));
            }
        }

        public void SaveLanguage()
        {
            if (this._culture != null)
            {
                Registry.SetValue(regkey, "Culture", _culture.Name);
            }
        }

        public void ChangeLanguage(CultureInfo culture)
        {
            if (culture == null)
                throw new ArgumentNullException("_culture");

            _culture = culture;
            _resources = null;
            ApplySettings();
        }

        public string GetString(string name, string defval)
        {
            // Returns "" rather than defval while no directory is loaded.
            if (_directory == null)
                return "";

            string s;
            if (GetResource().TryGetValue(name, out s))
            {
                return s;
            }
            return defval;
        }

        public string GetString(string name)
        {
            if (_directory == null)
                return "";

            string s;
            if (GetResource().TryGetValue(name, out s))
            {
                return s;
            }
            // A missing entry yields the key itself, so untranslated text shows its key.
            return name;
        }

        public Dictionary<string, string> GetStrings()
        {
            if (_directory == null)
                return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Returns the cached dictionary instance, so edits by the caller change what later
            // lookups see.
            return GetResource();
        }

        /// <summary>
        /// Register control
        /// </summary>
        public void Register(Control control)
        {
            // The font is set first so the translation applied in AddControl runs on the final
            // control tree.
            SetFontRecursive(control);
            this.AddControl(control);
        }

        
        /// <summary>
        /// Recursively set child's control's font
        /// </summary>
        static private void SetFontRecursive(Control control)
        {
            // Returning before the loop means Labels and bold controls keep their font and their
            // children are not visited either.
            if (control is Label)
                return;

            if (control.Font.Bold) return;//don't change font for Header

            Font font = MyApp.DefaultFont;

            control.Font = font;


            foreach (Control sub in control.Controls)
                SetFontRecursive(sub);
        }

        private void AddControl(Control control)
        {
            _controls[control.GetHashCode()] = new WeakReference(control);
            control.Disposed += new EventHandler(control_Disposed);
            // Applies the current strings at once, so a control registered after a language change
            // is still translated.
            ApplySettings(control);
        }

        private void control_HandleCreated(object sender, EventArgs e)
        {
            Control control = (Control)sender;

            this.AddControl(control);
        }

        private void control_Disposed(object sender, EventArgs e)
        {
            Control control = (Control)sender;

            try
            {
                _controls.Remove(control.GetHashCode());
                // A new delegate for the same method and target compares equal, so this detaches
                // the handler added in AddControl.
                control.Disposed -= new EventHandler(control_Disposed);
            }
            catch { }
        }


        public static string LanguageFilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "sydelio_language.xml");
            }
        }

        private Dictionary<string, string> LoadResource(string culturename)
        {
            Dictionary<string, string> resource = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // The culture file is read first and the user file second, so user entries override
            // the culture file for the same name.
            LoadFromFile(resource, Path.Combine(_directory, culturename + ".xml"));

            LoadFromFile(resource, LanguageFilePath);

            return resource;
        }

        private static void LoadFromFile(Dictionary<string, string> resource, string file)
        {
            if (!File.Exists(file))
                return;

            XmlDocument doc = new XmlDocument();
            // With no resolver, external references in the XML are not fetched while loading.
            doc.XmlResolver = null;
            doc.Load(file);

            // Only direct children of the root named resource are read; a repeated name keeps the
            // last value.
            foreach (XmlElement el in doc.DocumentElement.SelectNodes("resource"))
            {
                string name = el.GetAttribute("name");
                string value = el.InnerText;
                resource[name] = value;
            }
        }

        private Dictionary<string, string> GetResource(CultureInfo culture)
        {
            if (_resources == null)
                _resources = new Dictionary<CultureInfo, Dictionary<string, string>>();

            Dictionary<string, string> resource;

            // The cache is keyed by CultureInfo and filled lazily; it is dropped whenever the
            // culture, directory or user file changes.
            if (_resources.TryGetValue(culture, out resource))
                return resource;

            resource = LoadResourceRecursive(culture.Name);

            _resources.Add(culture, resource);
            return resource;
        }

        private Dictionary<string, string> LoadResourceRecursive(string name)
        {
            // Recursion ends at an empty name, which loads default.xml.
            if (string.IsNullOrEmpty(name))
                return LoadResource("default");

            string prev = null;
            // Only the first component becomes the parent: for "de-AT", "de" is loaded over
            // default, then "de-AT" over that; for "zh-Hans-CN" the parent is "zh", skipping
            // "zh-Hans".
            string[] comps = name.Split('-');
            if (comps.Length > 1)
            {
                prev = comps[0];
            }

            Dictionary<string, string> res1 = LoadResourceRecursive(prev);

            Dictionary<string, string> res2 = LoadResource(name);
            // Entries from the more general level are added only where the specific level lacks
            // the key, so the most specific file wins.
            foreach (KeyValuePair<string, string> pair in res1)
            {
                if (!res2.ContainsKey(pair.Key))
                    res2.Add(pair.Key, pair.Value);
            }
            return res2;
        }

        private Dictionary<CultureInfo, Dictionary<string, string>> _resources = null;
        
        private Dictionary<string, string> GetResource()
        {
            return this.GetResource(_culture);
        }

        private void ApplySettings()
        {
            if (_directory == null)
                return;

            Dictionary<string, string> resource = GetResource();

            // Copying the references keeps the loop valid if _controls changes while properties
            // are set, for example when a control is disposed.
            var array = new WeakReference[_controls.Count];
            _controls.Values.CopyTo(array, 0);

            foreach (WeakReference r in array)
            {
                // The Target is checked again because the control can be collected between IsAlive
                // and the read.
                if (!r.IsAlive) continue;

                Control control = (Control)r.Target;

                if (control != null)
                    ApplySettings(control, resource);
            }
        }

        private void ApplySettings(Control control)
        {
            if (_directory == null)
                return;

            // Registration gives the control a fixed 8.2 point generic sans-serif font, replacing
            // the one SetFontRecursive chose.
            control.Font = new Font(FontFamily.GenericSansSerif, 8.2f);

            Dictionary<string, string> st = this.GetResource();

            this.ApplySettings(control, st);
        }

        private void ApplySettings(Control control, Dictionary<string, string> resource)
        {
            // Walks from the control's own type up its base types and stops at Form, UserControl
            // or Control; base-type keys are applied after derived ones, so for the same property
            // a base-type key overwrites.
            Type type = control.GetType();
            while (true)
            {
                if (type == typeof(Form))
                    return;

                if (type == typeof(UserControl))
                    return;

                if (type == typeof(Control))
                    return;

                string nkey = type.Name + ".";

                foreach (string key in resource.Keys)
                {
                    if (key.StartsWith(nkey, StringComparison.OrdinalIgnoreCase))
                    {
                        string value = resource[key];

                        string v;
                        // "@Other.Key" is replaced by Other.Key's value, one level deep; if that
                        // key is absent the literal text including @ is used.
                        if (value.StartsWith("@") && resource.TryGetValue(value.Remove(0, 1), out v))
                        {
                            value = v;
                        }

                        // For key "MainForm.okButton.Text" on type MainForm the subkey is
                        // "okButton.Text".
                        ApplyProperty(control, key.Remove(0, nkey.Length), value);
                    }
                }
                type = type.BaseType;
            }
        }

        private void ApplyProperty(Control control, string subkey, string value)
        {
            object obj = control;

            string key = subkey;

            // Nested property
            if (subkey.Contains("."))
            {
                // Splits at the last dot: "panel1.okButton.Text" gives member "Text" on the object
                // found at "panel1.okButton".
                int idx = subkey.LastIndexOf('.');
                key = subkey.Substring(idx + 1);
                obj = FindInnerObject(control, subkey.Substring(0, idx));

                if (obj == null)
                    return;
            }

            Type type = obj.GetType();

            // Non-public members are included, so private fields and properties can be targeted; a
            // property is tried before a field of the same name.
            PropertyInfo propertyInfo = type.GetProperty(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (propertyInfo != null)
            {
                object setval = ChangeType(value, propertyInfo.PropertyType);

                // A null result from ChangeType means the text could not be converted, and the
                // member is left unchanged.
                if (setval != null)
                {
                    propertyInfo.SetValue(obj, setval, null);
                }
                return;
            }

            FieldInfo fieldInfo = type.GetField(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (fieldInfo != null)
            {
                object setval = ChangeType(value, fieldInfo.FieldType);
                if (setval != null)
                    fieldInfo.SetValue(obj, setval);

                return;
            }
        }

        public static object ChangeType(string value, Type type)
        {
            if (type == typeof(string))
                return value;

            if (type.IsEnum)
            {
                // Enum.Parse is outside the try, so an unknown enum name throws out to the caller
                // instead of returning null.
                return Enum.Parse(type, value);
            }

            try
            {
                // Conversion failures are swallowed and reported as null, which ApplyProperty
                // treats as skip.
                return Convert.ChangeType(value, type);
            }
            catch { }

            return null;
        }

        public static object FindInnerObject(object obj, string propexp)
        {
            // Each path segment is resolved as a property, then a field, then a child control by
            // name; any segment that matches none ends the search with null.
            string[] name = propexp.Split('.');
            for (int i = 0; i < name.Length; i++)
            {
                if (obj == null)
                    return null;

                Type type = obj.GetType();

                PropertyInfo propertyInfo = type.GetProperty(name[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (propertyInfo != null)
                {
                    obj = propertyInfo.GetValue(obj, null);
                }
                else
                {
                    FieldInfo fieldInfo = type.GetField(name[i], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    if (fieldInfo != null)
                    {
                        obj = fieldInfo.GetValue(obj);
                    }
                    else
                    {
                        Control control = obj as Control;
                        if (control != null)
                        {
                            Control comp = FindChildControl(control, name[i]);
                            if (comp != null)
                            {
                                obj = comp;
                                // The continue moves on to the next segment with the child control
                                // found.
                                continue;
                            }
                        }
                        return null;
                    }
                }
            }
            return obj;
        }

        public static Control FindChildControl(Control ctrl, string name)
        {
            // Depth-first, case-insensitive search by Name that returns the first match found.
            if (!ctrl.HasChildren) 
                return null;

            foreach (Control c in ctrl.Controls)
            {
                if (String.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
                    return c; // found match

                // Children of a UserControl are not searched, though a UserControl whose own Name
                // matches is still returned.
                if (!(c is UserControl))
                {
                    // if this child has children, search them also
                    Control gcc = FindChildControl(c, name);
                    if (gcc != null)
                        return gcc;
                }
            }

            // not found
            return null;
        }
    }
}
