/*
 * Declares a parameterless boolean predicate, which ProgressBarDialog hands to Task.Wait.
 */
namespace NotificationForm
{
    public delegate bool Match();
}
