/*
 * Runs the controller for the SmartKeyProgrammer context, which uses its own temporary folder and
 * report path. It also has a larger pco name table, so trace items name more pcoType and coreType
 * pairs.
 */
using System.Collections.Generic;

namespace LilliputManager
{
    public class LilliputControllerSmartKey : LilliputControllerBase
    {
        public override CallingContext Context
        {
            get { return CallingContext.SmartKeyProgrammer; }
        }

        /// <summary>
        /// Lilliput controller constructor
        /// </summary>
        /// <param name="sourceFiles">filepath array to convert file from</param>
        /// <param name="destinationFolder">destination folder to convert files into</param>
        public LilliputControllerSmartKey(string[] sourceFiles, string destinationFolder, ushort pcoType, byte coreType)
            : base(sourceFiles, destinationFolder, pcoType, coreType)
        {
            // Initialize runs only after the base constructor has stored the files, the folder and
            // the types, because it needs all of them.
            Initialize();
        }

        /// <summary>
        /// Keys use the form "pcoType_coreType", matching GetPcoName. For example, pcoType 13 with
        /// coreType 0 looks up "13_0". This table includes the two entries of the base map along
        /// with many more.
        /// </summary>
        protected override void InitializePcoNameMap()
        {
            _pcoNameMap = new Dictionary<string, string>()
                              {
                                  { "1_0",   "pCO1,pCOC,pCOXS,pCO_OEM" },
                                  { "2_0",   "pCO2" },
                                  { "3_0",   "pCO3" },
                                  { "5_0",   "SuperNode" },
                                  { "7_0",   "pCO5_Compact" },
                                  { "8_0",   "pCO5" },
                                  { "10_0",  "pCO1,pCOXS,pCO_OEM(512k)" },
                                  { "12_0",  "pCO5+" },
                                  { "12_2",  "pCO5+_HS" },
                                  { "13_0",  "pCO_OEM+" },
                                  { "13_2",  "pCO_OEM+_HS" },
                                  { "100_0", "Generic(all controllers)" },
                                  { "200_0", "pCO1,pCOXS,pCO_OEM(512k),pCO3" }
                              };
        }
    }
}
