/*
 * Holds one named section of auto-run text: its fixed id, its header name and its current value.
 * The id constants serve both as the lookup key and as the order in which AutoRunText.Save writes
 * sections.
 */
namespace SmartKey_UI.Export.Model
{
    class Section
    {
        public static readonly int FunctionId = 0;
        public static readonly int FolderId = 1;
        public static readonly int DescriptionId = 2;
        public static readonly int BiosId = 3;
        public static readonly int IupId = 4;
        public static readonly int BinId = 5;
        public static readonly int DevId = 6;
        public static readonly int GrpId = 7;
        public static readonly int PvtId = 8;
        public static readonly int LctId = 9;
        public static readonly int OemInfoId = 10;


        public int Id
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Value
        {
            get;
            set;
        }

        /// <summary>
        /// The priority argument becomes Id, and the value starts empty, so the section is left out
        /// of Save until it is set.
        /// </summary>
        public Section(int priority, string name)
        {
            this.Id = priority;
            this.Name = name;
            this.Value = string.Empty;
        }
    }
}
