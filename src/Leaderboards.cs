/// <summary>
/// Empty singleton whose protected constructor keeps outside code from calling new.
/// </summary>
public class Leaderboards : Singleton<Leaderboards> {
    protected Leaderboards () { }
}
