using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the invite friend list: the friend's name and online state, and a button inviting them.
/// </summary>
public class FriendListElement : MonoBehaviour
{
    [SerializeField] private Text nameText;
    [SerializeField] private GameObject onlineIcon;

    private GameFriendInfo friendInfo;

    public void SetFriendInfo(GameFriendInfo a_friendInfo)
    {
        friendInfo = a_friendInfo;
        nameText.text = a_friendInfo.userName;
        onlineIcon.SetActive(a_friendInfo.status != ChatManager.UserStatus.OFFLINE);
    }

    public void OnInviteClicked()
    {
        FriendsManager.Instance.InviteFriend(friendInfo.userID);
    }
}
