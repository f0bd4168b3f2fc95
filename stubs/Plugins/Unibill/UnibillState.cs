// Stand-in for Unibill's UnibillState (Unibill is not available here): how the biller's start went.
public enum UnibillState
{
    SUCCESS,
    CRITICAL_ERROR,
}
