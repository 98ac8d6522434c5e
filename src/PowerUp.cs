/// <summary>
/// The prices of one upgrade: requiredMoney[i] buys level i + 1, for levels 0 to 4.
/// </summary>
[System.Serializable]
public class PowerUp
{
    public int[] requiredMoney;
}
