/*
 * Section records carry an Identity and a start address and sort by that address. FileSection adds
 * a length, and ProjectSection groups FileSections; both render themselves as JSON-like text with
 * the address in hex.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DwlConverter
{
    public abstract class SectionBase : ISection, IComparable<ISection>
    {
        /// <summary>
        /// Orders sections by ascending StartAddress alone, so two sections at the same address
        /// compare equal; other must not be null because its address is read directly.
        /// </summary>
        public int CompareTo(ISection other)
        {
            return StartAddress.CompareTo(other.StartAddress);
        }
        public virtual Identity Identity { get; set; }
        public virtual long StartAddress { get; set; }
    }
    public class FileSection : SectionBase
    {
        public long Length { get; set; }
        public override string ToString()
        {
            // Identity is written unquoted through its own ToString, while the address is quoted
            // hex padded to four digits, e.g. 255 becomes "00FF".
            return string.Format(
            "{{\"Identity\":{0},\"StartAddress\":\"{1:X4}\",\"Length\":\"{2}\"}}",
            this.Identity,
            this.StartAddress,
            this.Length);
        }
    }

    public class ProjectSection : SectionBase
    {
        public List<FileSection> Sections { get; set; }

        public ProjectSection()
        {
            Sections = new List<FileSection>();
        }

        public override string ToString()
        {
            var sbd = new StringBuilder();
            sbd.AppendFormat("{{{0}", Environment.NewLine)
                .AppendFormat("\"Identity\":{0},{1}", Identity, Environment.NewLine)
                .AppendFormat("\"StartAddress\":\"{0:X4}\",{1}", StartAddress, Environment.NewLine)
                .AppendFormat("\"Sections\":[{0}", Environment.NewLine);
            int count = 0;
            // Index of the last section: a comma follows every entry but that one. With an empty
            // list this is -1 and the loop never runs, leaving an empty bracket pair.
            int sectionsCount = Sections.Count - 1;
            foreach (var fileSection in Sections)
            {
                sbd.AppendFormat("\t{0}", fileSection);
                if (count != sectionsCount)
                {
                    sbd.AppendFormat(",{0}", Environment.NewLine);
                }
                count++;
            }
            sbd.AppendLine();
            sbd.AppendFormat("\t]{0}}}", Environment.NewLine);
            return sbd.ToString();
        }
    }
}
