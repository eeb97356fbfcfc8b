using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the invite friend list: the friend's name, level and online state, and a button inviting them.
/// </summary>
public class FriendListElement : MonoBehaviour
{
    [SerializeField] private Text nameText;
    [SerializeField] private Text levelText;
    [SerializeField] private GameObject onlineIcon;

    private GameFriendInfo friendInfo;

    public void SetFriendInfo(GameFriendInfo a_friendInfo)
    {
        friendInfo = a_friendInfo;
        nameText.text = a_friendInfo.userName;
        levelText.text = a_friendInfo.level.ToString();
        onlineIcon.SetActive(a_friendInfo.status != ChatManager.UserStatus.OFFLINE);
    }

    public void OnInviteClicked()
    {
        FriendsManager.Instance.InviteFriend(friendInfo.userID);
    }
}
