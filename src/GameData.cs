/// <summary>
/// The selected car and which cars are unlocked (true = available). Cars are 1001 to CarMax.
/// </summary>
public class GameData
{
    public int _id = 1001;
    public int CarMax = 1006;

    public bool Carlock_two;    // 1002
    public bool Carlock_three;  // 1003
    public bool Carlock_four;   // 1004
    public bool Carlock_five;   // 1005
    public bool Carlock_six;    // 1006
}
