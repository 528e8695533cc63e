/// <summary>
/// The player's star counts.
/// </summary>
public class Player
{
    public int StarsProgress { get; set; }
    public int StarsBought { get; set; }
}
