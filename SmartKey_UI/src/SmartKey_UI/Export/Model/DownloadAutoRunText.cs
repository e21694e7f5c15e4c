/*
 * Auto-run text whose only exposed section is FUNCTION, so its Save writes at most that one
 * section.
 */
namespace SmartKey_UI.Export.Model
{
    class DownloadAutoRunText : AutoRunText
    {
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
    }
}
