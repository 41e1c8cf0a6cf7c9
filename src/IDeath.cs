/// <summary>
/// A unit that tells when it is killed.
/// </summary>
public interface IDeath
{
    event System.Action OnKilled;
}
