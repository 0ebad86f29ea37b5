/*
 * The buttons a message dialog shows (OK, YesNo) and the answer it reports (Yes, No, OK, or Panel
 * for a tap beside the dialog).
 */
public enum DialogButtons
{
    None,
    OK,
    Yes,
    No,
    YesNo,
    Panel
}
