// Stand-in for the chat service's listener (as Photon Chat's IChatClientListener): what a ChatClient delivers.
namespace Chat
{
	public interface IChatClientListener
	{
		void OnConnected();
		void OnDisconnected();
		void OnPrivateMessage(string a_sender, string a_message);
		void OnStatusUpdate(string a_user, int a_status);
	}
}
