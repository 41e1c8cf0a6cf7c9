/// <summary>
/// A pooled object: reset when the pool hands it out again, put back by Destroy.
/// </summary>
public interface IReusable
{
    void OnObjectReuse();
    void Destroy();
}
