/*
 * Exposes each section of auto-run text as a string property. Every getter and setter goes through
 * GetValue and SetValue with the matching Section id, so values live in the base class's section
 * list rather than in fields here.
 */
namespace SmartKey_UI.Export.Model
{
    class UploadAutoRunText : AutoRunText
    {
        /// <summary>
        /// Setting any property to null or an empty string drops its section from the saved file;
        /// reading an unset property returns an empty string.
        /// </summary>
        public override string Function
        {
            get
            {
                return GetValue(Section.FunctionId);
            }
            set
            {
                SetValue(Section.FunctionId, value);
            }
        }

        /// <summary>
        /// Folder is saved under the [DIR] header.
        /// </summary>
        public string Folder
        {
            get
            {
                return GetValue(Section.FolderId);
            }
            set
            {
                SetValue(Section.FolderId, value);
            }
        }

        /// <summary>
        /// Description is saved under the [NAM] header, which follows DIR in output order.
        /// </summary>
        public string Description
        {
            get
            {
                return GetValue(Section.DescriptionId);
            }
            set
            {
                SetValue(Section.DescriptionId, value);
            }
        }

        public string Bios
        {
            get
            {
                return GetValue(Section.BiosId);
            }
            set
            {
                SetValue(Section.BiosId, value);
            }
        }

        public string Iup
        {
            get
            {
                return GetValue(Section.IupId);
            }
            set
            {
                SetValue(Section.IupId, value);
            }
        }

        public string Bin
        {
            get
            {
                return GetValue(Section.BinId);
            }
            set
            {
                SetValue(Section.BinId, value);
            }
        }

        public string Dev
        {
            get
            {
                return GetValue(Section.DevId);
            }
            set
            {
                SetValue(Section.DevId, value);
            }
        }

        public string Grp
        {
            get
            {
                return GetValue(Section.GrpId);
            }
            set
            {
                SetValue(Section.GrpId, value);
            }
        }

        public string Pvt
        {
            get
            {
                return GetValue(Section.PvtId);
            }
            set
            {
                SetValue(Section.PvtId, value);
            }
        }

        public string Lct
        {
            get
            {
                return GetValue(Section.LctId);
            }
            set
            {
                SetValue(Section.LctId, value);
            }
        }

        /// <summary>
        /// OemInfo has the highest id, so its [OEMINFO] section is written last whenever it is
        /// present.
        /// </summary>
        public string OemInfo
        {
            get
            {
                return GetValue(Section.OemInfoId);
            }
            set
            {
                SetValue(Section.OemInfoId, value);
            }
        }
    }
}
