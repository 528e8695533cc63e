namespace Performance
{
    /// <summary>
    /// Performance classes of devices.
    /// </summary>
    public enum DevicePerformanceClass
    {
        Low,
        Medium,
        High
    }
}
