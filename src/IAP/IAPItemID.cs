namespace IAP
{
    /// <summary>
    /// Store results are compared with these names as strings, so keep the spelling.
    /// </summary>
    public enum IAPItemID
    {
        Crash5__blockes,
        Crash20_blockes,
        VehicleUaz,
        VehicleZil131,
        VehicleZiu682,
        VehicleDodge,
        VehicleZil130
    }
}
