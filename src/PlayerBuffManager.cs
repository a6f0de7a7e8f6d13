/// <summary>
/// Keeps a running Guard total that only AddGuard can change.
/// </summary>
public class PlayerBuffManager
{
    public PlayerBuffManager()
    {

    }
    public float Guard { get; private set; }

    public void AddGuard(float point)
    {
        Guard += point;
    }
}
