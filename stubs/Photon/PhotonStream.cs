// Stand-in for Photon PUN 1's PhotonStream: the values a view sends or receives, in order.
using System.Collections.Generic;

/// <summary>
/// A queue of values: written with SendNext while isWriting, read back in the same order with ReceiveNext.
/// </summary>
public class PhotonStream
{
    private readonly Queue<object> values = new Queue<object>();

    public PhotonStream(bool write)
    {
        isWriting = write;
    }

    /// <summary>
    /// Settable so that a stream written by one side can be read back as the other.
    /// </summary>
    public bool isWriting { get; set; }

    public void SendNext(object obj)
    {
        values.Enqueue(obj);
    }

    public object ReceiveNext()
    {
        return values.Dequeue();
    }
}

/// <summary>
/// Who sent a serialized update and when; nothing is read from it.
/// </summary>
public struct PhotonMessageInfo
{
}

/// <summary>
/// A component whose state a PhotonView writes and reads.
/// </summary>
public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
