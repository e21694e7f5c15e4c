/*
 * Builds a small text file of bracketed section headers, each followed by one value line. Each
 * instance creates a fixed set of Section entries. Subclasses expose properties that read and
 * write those entries by id through GetValue and SetValue. Save writes only the sections that hold
 * a value, ordered by id.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartKey_UI.Export.Model
{
    public abstract class AutoRunText
    {
        /// <summary>
        /// One entry per known id, created in the constructor and never added to or removed
        /// afterwards, so SetValue and GetValue simply ignore an unknown id.
        /// </summary>
        private List<Section> builtInSections;

        public abstract string Function { get; set; }

        protected AutoRunText()
        {
            builtInSections = new List<Section>(new Section[] {
                new Section(Section.FunctionId, "FUNCTION"),
                new Section(Section.FolderId, "DIR"),
                new Section(Section.DescriptionId, "NAM"),
                new Section(Section.BiosId, "BIO"),
                new Section(Section.IupId, "IUP"),
                new Section(Section.BinId, "BIN"),
                new Section(Section.DevId, "DEV"),
                new Section(Section.GrpId, "GRP"),
                new Section(Section.PvtId, "PVT"),
                new Section(Section.LctId, "LCT"),
                new Section(Section.OemInfoId, "OEMINFO")
            });
        }

        protected void SetValue(int id, string value)
        {
            Section result = builtInSections.Find(delegate(Section o) { return o.Id == id; });

            if (result != null)
            {
                result.Value = value;
            }
        }

        protected string GetValue(int id)
        {
            Section result = builtInSections.Find(delegate(Section o) { return o.Id == id; });

            if (result != null)
            {
                return result.Value;
            }

            return string.Empty;
        }

        public void Save(string path)
        {
            // Sections whose value is null or empty are left out; if none remain, no file is
            // created and any existing file at path is left as it was.
            List<Section> attachSections = builtInSections.FindAll(delegate(Section o) { return !string.IsNullOrEmpty(o.Value); });
            if (attachSections.Count != 0)
            {
                // Sorting by id fixes the output order, e.g. FUNCTION (0) before DIR (1) before
                // OEMINFO (10).
                attachSections.Sort(delegate(Section x, Section y) { return x.Id.CompareTo(y.Id); });
                Save(attachSections, path);
            }
        }

        private void Save(List<Section> sections, string path)
        {
            // FileMode.Create replaces any existing file at path.
            using (FileStream fs = File.Open(path, FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(fs))
                {
                    writer.AutoFlush = true;

                    var lastIndex = sections.Count - 1;
                    for (int i = 0; i < sections.Count; i++)
                    {
                        Section section = sections[i];
                        
                        writer.WriteLine(string.Format("[{0}]", section.Name));
                        writer.WriteLine(section.Value);
                        // A blank line separates sections but none follows the last, so Function
                        // "X" and Folder "Y" produce "[FUNCTION]", "X", "", "[DIR]", "Y".
                        if (i != lastIndex)
                        {
                            writer.WriteLine();
                        }
                    }

                    writer.Flush();
                }
            }
        }
    }
}
