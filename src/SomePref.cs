/// <summary>
/// Names the player entered.
/// </summary>
public static class SomePref
{
    public static string AnyFirstName = "";
    public static string AnyLastName = "";
}
