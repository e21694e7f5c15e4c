/*
 * Lists the modes that ProgressBarDialog passes on to its NotificationUI through Mode.
 */
namespace NotificationForm {
    public enum ActionMode {
        Generic,
        Validate,
        Convert,
        Verify,
        ConvertAndVerify,
    }
}
