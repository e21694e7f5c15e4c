namespace LilliputManager
{
    public class LilliputControllerPcoManager : LilliputControllerBase
    {
        public override CallingContext Context
        {
            get { return CallingContext.pCOManager; }
        }

        /// <summary>
        /// Lilliput controller constructor
        /// </summary>
        /// <param name="sourceFiles">filepath array to convert files from</param>
        /// <param name="destinationFolder">destination folder to convert files into</param>
        public LilliputControllerPcoManager(string[] sourceFiles, string destinationFolder, string pcoType, byte coreType)
            : base(sourceFiles, destinationFolder, LilliputUtil.GetPCOTypeValue(pcoType), coreType)
        {
            Initialize();
        }
    }
}
