/*
 * Shows one row per friend, sorted by FriendsManager, and refreshes those rows whenever
 * FriendsManager raises UpdateStatusCallBack. Rows are built only in OnEnable. UpdateStatus only
 * refills, shows or hides them, and turns on a tip and a refresh button while chat is offline.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Friend list for inviting friends
/// </summary>
public class InviteFriendMenu : MonoBehaviour
{
    public static InviteFriendMenu instance;

    [SerializeField] private Transform friendtListParent;
    [SerializeField] private GameObject friendListItem;
    [SerializeField] private Text tip;
    [SerializeField] private Button refreshButton;

    private List<GameFriendInfo> friendsList;
    private List<FriendListElement> friendListElements = new List<FriendListElement>();

    private void Start()
    {
        // The instance is set in Start, which runs after the first OnEnable.
        instance = this;
    }

    private void OnEnable()
    {
        FriendsManager.UpdateStatusCallBack += UpdateStatus;

        refreshButton.gameObject.SetActive(false);

        Helpers.RemoveAllChildren(friendtListParent);
        // The callback is already subscribed when this returns early, so later updates still reach
        // UpdateStatus.
        if (FriendsManager.Instance == null || FriendsManager.Instance.FriendsList == null )
        {
            return;
        }
        friendsList = FriendsManager.Instance.OnSortingByStatusFriendslist();
        for (int i = 0; i < friendsList.Count; i++)
        {
            GameObject friendListItemGameObject = Instantiate(friendListItem, friendtListParent);
            FriendListElement element = friendListItemGameObject.GetComponent<FriendListElement>();
            element.SetFriendInfo(friendsList[i]);
            friendListElements.Add(element);
        }

        UpdateStatus();
    }

    public void OnDisable()
    {
        FriendsManager.UpdateStatusCallBack -= UpdateStatus;
        // Only the references are dropped; the row objects stay until the next OnEnable removes
        // all children.
        friendListElements.Clear();
    }

    public void OnRefresh()
    {
        // Refresh only asks ChatManager to reconnect; the rows change when a later status callback
        // arrives.
        ChatManager.Instance.Reconnect();
    }

    public void UpdateStatus()
    {
        friendsList = FriendsManager.Instance.OnSortingByStatusFriendslist();

        // With no friends, the early return leaves the existing rows and the refresh button as
        // they are.
        if (friendsList == null || friendsList.Count == 0)
        {
            tip.gameObject.SetActive(true);
            tip.text = "You can add friends after each battle.";
            return;
        }

        if (ChatManager.Instance.IsChatOnline())
        {
            // Rows past the end of a friend list that has shrunk since they were made are hidden.
            for (int i = 0; i < friendListElements.Count; i++)
            {
                friendListElements[i].gameObject.SetActive(i < friendsList.Count);
                if (i < friendsList.Count)
                {
                    friendListElements[i].SetFriendInfo(friendsList[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < friendListElements.Count; i++)
            {
                friendListElements[i].gameObject.SetActive(false);
            }

            tip.text = "Friend service is offline, we are trying to reconnect now...";

        }

        // The tip and refresh button are shown only while chat is offline, so an online refresh
        // also hides any earlier offline message.
        tip.gameObject.SetActive(!ChatManager.Instance.IsChatOnline());
        refreshButton.gameObject.SetActive(!ChatManager.Instance.IsChatOnline());
    }
}
