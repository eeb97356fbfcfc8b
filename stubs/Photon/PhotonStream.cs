// Stand-in for Photon PUN (offline mode): the stream of OnPhotonSerializeView, values in a queue.
using System.Collections.Generic;

public class PhotonStream
{
	private readonly Queue<object> values = new Queue<object>();
	public readonly bool isWriting;

	public PhotonStream(bool a_isWriting)
	{
		isWriting = a_isWriting;
	}

	public void SendNext(object a_value)
	{
		values.Enqueue(a_value);
	}

	public object ReceiveNext()
	{
		return values.Dequeue();
	}
}
