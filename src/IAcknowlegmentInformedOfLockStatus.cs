/// <summary>
/// Implemented by buttons that show whether their item is locked.
/// </summary>
public interface IAcknowlegmentInformedOfLockStatus
{
    bool LockedState { get; set; }
}
