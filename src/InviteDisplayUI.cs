/*
 * Drives the ready-room screen, where each of podiumLength slots shows a player blob on a podium
 * with a level icon, a waiting label and a ready marker, plus one status button whose face depends
 * on whether the local player hosts. OnEnable paints slot 0 from the local PlayerPrefs equipment
 * and the rest as empty. It then calls UpdateStatus, which repaints every slot in list order from
 * FriendsManager.ReadyRoomList and runs again whenever FriendsManager raises UpdateStatusCallBack.
 * ClickState starts the repeating ResetStatus and HostTipText invocations, which drive the
 * button's countdown and the animated waiting tip. podiumData and podiumExtraData are parallel
 * arrays read by the same slot index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using System;

/// <summary>
/// For showing the ready room player blobs on their podiums, and the ready/start status
/// </summary>
public class InviteDisplayUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so a later Awake on another copy overwrites it.
    /// </summary>
    static public InviteDisplayUI instance;

    [SerializeField] private Button statusButton;
    [SerializeField] private Button backButton;

    [SerializeField] private Image statusImage;
    [SerializeField] private Text statusText;
    [SerializeField] private Text tipText;
    /// <summary>
    /// Per-slot blob, spawner and particle data; index i here matches index i in podiumExtraData.
    /// </summary>
    [SerializeField] private PregameDisplayUI.PodiumData[] podiumData;

    [SerializeField] private InviteDisplayUI.PodiumExtraData[] podiumExtraData;
    [SerializeField] private Material emptyPodiumMat;
    [SerializeField] private Material filledPodiumMat;
    [SerializeField] private Material reflectionRingEmptyMat;
    [SerializeField] private Material reflectionRingFilledMat;

    /// <summary>
    /// Rebuilt by each UpdateStatus from the local controller plus the teammates that have spawned.
    /// </summary>
    private List<Controller> ownTeamControllers = new List<Controller>();


    private float nextTimeToRefreshList;
    /// <summary>
    /// Cached ready-room entry for the local user; ClickState reads its status to choose between
    /// readying and cancelling.
    /// </summary>
    private GameFriendInfo tempGameFriendInfo;
    private int defaultPodiumLength = 5;
    private int podiumLength;
    private bool onboarding;

    private enum ButtonType
    {
        START,
        READY,
        CANCEL,
        GRAY
    }

    /// <summary>
    /// Current dot suffix for the tip animation. The initial text matches no case in HostTipText,
    /// so the first tick resets it to empty.
    /// </summary>
    private string tip = "Waiting host to start";
    /// <summary>
    /// Seconds left in the post-ready countdown that keeps the status button disabled.
    /// </summary>
    private int count = 3;

    private void Awake()
    {
        instance = this;
        // The slot count is taken from podiumData only when both arrays agree in length; otherwise
        // the fixed default of 5 is used.
        podiumLength = podiumData.Length == podiumExtraData.Length ? podiumData.Length : defaultPodiumLength;
        
        for (int i = 0; i < podiumLength; i++)
        {
            // Each slot's blob is spawned once here and kept; later code only re-equips it and
            // shows or hides it.
            podiumData[i].playerBlob = podiumData[i].playerBlobSpawner.GetSpawnedObjectOrSpawnIfNotYetSpawned().GetComponent<ArtContainer>();
            if (podiumData[i].onLandPFX)
            {
                // The prefab reference in the field is replaced by a live instance under the
                // podium's particle parent, so later SetActive calls toggle this instance.
                podiumData[i].onLandPFX = GameObject.Instantiate(podiumData[i].onLandPFX,
                    podiumData[i].podiumPFXParent.position,
                    podiumData[i].podiumPFXParent.rotation,
                    podiumData[i].podiumPFXParent);

                podiumData[i].onLandPFX.SetActive(false);
            }

            if (podiumData[i].onSpawnPFX)
            {
                podiumData[i].onSpawnPFX = GameObject.Instantiate(podiumData[i].onSpawnPFX,
                    podiumData[i].podiumPFXParent.position,
                    podiumData[i].podiumPFXParent.rotation,
                    podiumData[i].podiumPFXParent);

                podiumData[i].onSpawnPFX.SetActive(false);
            }
        } 
    }

    private void OnEnable()
    {
        FriendsManager.UpdateStatusCallBack += UpdateStatus;
        // A tutorial stat below 4 counts as onboarding, and the back button stays hidden so the
        // player cannot leave the ready room.
        onboarding = PlayerProfile.GetStat(PlayerProfile.Stats.HasPlayedTutorial) < 4;
        backButton.gameObject.SetActive(!onboarding);
        // This sets only the initial face: hosts start on START and guests on CANCEL. UpdateStatus
        // at the end of this method sets the face again from the list.
        ResetStatusButton(FriendsManager.Instance.isRoomHost ? ButtonType.START : ButtonType.CANCEL);
        
        for (int i = 0; i < podiumLength; i++)
        {
            // Slot 0 is filled straight from the local profile, so the player appears before any
            // ready-room data arrives; UpdateStatus overwrites it if the list has entries.
            if(i == 0)
            {
                Helpers.RemoveAllChildren(podiumExtraData[i].levelIconParent);
                GameObject levelIconGameObject = Instantiate(Global.settings.noRanklevelIconPrefab, podiumExtraData[i].levelIconParent.position, podiumExtraData[i].levelIconParent.rotation, podiumExtraData[i].levelIconParent);
                levelIconGameObject.GetComponent<LevelIcon>().Populate(PlayerProfile.GetStat(PlayerProfile.Stats.Level), PlayerPrefs.GetString("name"));

                podiumExtraData[i].waiting.gameObject.SetActive(false);
                Equipment playersEquipment = Equipment.MakeFromPlayerPrefs();
                // The equipment values are indexes into the Global.settings arrays for weapons,
                // hats, faces, tails, colours and podiums.
                podiumData[i].playerBlob.EquipItems(Global.settings.weaponsSingleHanded[playersEquipment.weapon], Global.settings.hats[playersEquipment.hat], Global.settings.faces[playersEquipment.face], Global.settings.tails[playersEquipment.tail]);
                UnlockableColour unlockableColour = Global.settings.colours[playersEquipment.colour];
                podiumData[i].playerBlob.SwapMaterial(unlockableColour.innerMaterial, unlockableColour.outerMaterial);

                Helpers.RemoveAllChildren(podiumData[i].podiumParent);
                GameObject podium = Instantiate(Global.settings.podiums[playersEquipment.podium].prefab, podiumData[i].podiumParent);
                Helpers.SetLayerRecursively(podium, podiumData[i].podiumParent.gameObject.layer);
                podiumData[i].podiumPFX.SetActive(true);
                podiumData[i].playerBlob.gameObject.SetActive(true);

            }
            else
            {
                // Every other slot starts empty: the blob is hidden, the level icon and podium
                // children are removed, and the empty podium prefab is put in place.
                podiumData[i].playerBlob.gameObject.SetActive(false);
                Helpers.RemoveAllChildren(podiumExtraData[i].levelIconParent);
                podiumData[i].podiumPFX.SetActive(false);
                Helpers.RemoveAllChildren(podiumData[i].podiumParent);
                GameObject podium = Instantiate(Global.settings.emptyPodium, podiumData[i].podiumParent);
                Helpers.SetLayerRecursively(podium, podiumData[i].podiumParent.gameObject.layer);
            }
        }

        tipText.gameObject.SetActive(false);
        statusButton.enabled = true;
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.Disconnect();
        }

        UpdateStatus();
    }

    public void OnDisable()
    {
        FriendsManager.UpdateStatusCallBack -= UpdateStatus;
        // Leaving the screen always drops the host flag, so AddSelfToReadyRoom must set it again
        // for the next session.
        FriendsManager.Instance.MarkRoomHost(false);

        // Ready markers are hidden and waiting labels shown, so the next OnEnable starts with no
        // slot marked ready.
        for (int i = 0; i < podiumLength; i++)
        {
            podiumExtraData[i].Ready.SetActive(false);
            podiumExtraData[i].waiting.gameObject.SetActive(true);
        }
    }

    public void AddSelfToReadyRoom()
    {
        // The host flag is set before joining, so UpdateStatus and ClickState take the host
        // branches. The entry is added with a freshly generated GUID string on each call.
        FriendsManager.Instance.MarkRoomHost(true);
        ChatManager.Instance.UpdateClientStatus(ChatManager.UserStatus.READY_GAME);
        FriendsManager.Instance.AddSelfToReadyRoom(true, System.Guid.NewGuid().ToString());
    }

    private void UpdateStatus()
    {
        // Entries flagged isLeaveRoom are dropped, and the order of the remaining list decides the
        // slots: entry i goes to slot i.
        List<GameFriendInfo> readyInfoList = FriendsManager.Instance.ReadyRoomList.FindAll(a => !a.isLeaveRoom);
        if (readyInfoList == null)
        {
            return;
        }

        ownTeamControllers.Clear();

        // Runs only when the local controller has spawned. Teammates are added only when team mode
        // is on and they share the local team, skipping the local one and any not yet spawned.
        if (PlayerController.localInstance != null && PlayerController.localInstance.hasSpawnedFirstPlayer)
        {
            ownTeamControllers.Add(PlayerController.localInstance);
            for (int i = 0; i < Controller.instances.Count; i++)
            {
                if (Controller.instances[i].team == PlayerController.localInstance.team && GameModeManager.instance.teamsEnabled)
                {
                    if(Controller.instances[i] == PlayerController.localInstance)
                    {
                        continue;
                    }

                    if (!Controller.instances[i].hasSpawnedFirstPlayer)
                    {
                        continue;
                    }

                    ownTeamControllers.Add(Controller.instances[i]);
                }
            }
        }

        // Starts true and is cleared by any non-host entry that is not READY_GAME, so a host alone
        // in the list can always start.
        bool canStartGame = true;
        for (int i = 0; i < podiumLength; i++)
        {
            if (readyInfoList.Count > i)
            {
                // Only the first podiumLength entries are scanned, so a local entry beyond the
                // last slot is not cached here.
                if (PlayfabManager.instance.UserID == readyInfoList[i].userID)
                {
                    tempGameFriendInfo = readyInfoList[i];
                }

                if (!readyInfoList[i].isHost && readyInfoList[i].status != ChatManager.UserStatus.READY_GAME)
                {
                    canStartGame = false;
                }

                // Slot 0 never shows the ready marker, even if its entry is READY_GAME.
                if (readyInfoList[i].status == ChatManager.UserStatus.READY_GAME && i != 0)
                {
                    podiumExtraData[i].Ready.SetActive(true);
                }
                else
                {
                    podiumExtraData[i].Ready.SetActive(false);
                }
                Helpers.RemoveAllChildren(podiumExtraData[i].levelIconParent);
                GameObject levelIconGameObject = Instantiate(Global.settings.noRanklevelIconPrefab, podiumExtraData[i].levelIconParent.position, podiumExtraData[i].levelIconParent.rotation, podiumExtraData[i].levelIconParent);
                levelIconGameObject.GetComponent<LevelIcon>().Populate(readyInfoList[i].level, readyInfoList[i].userName);

                podiumExtraData[i].waiting.gameObject.SetActive(false);
                // The equipment shown comes from each entry's equip indexes, using the same
                // Global.settings lookups as the local player in OnEnable.
                podiumData[i].playerBlob.EquipItems(Global.settings.weaponsSingleHanded[readyInfoList[i].equip.weapon], Global.settings.hats[readyInfoList[i].equip.hat], Global.settings.faces[readyInfoList[i].equip.face], Global.settings.tails[readyInfoList[i].equip.tail]);

                Helpers.RemoveAllChildren(podiumData[i].podiumParent);
                GameObject podium = Instantiate(Global.settings.podiums[readyInfoList[i].equip.podium].prefab, podiumData[i].podiumParent);
                Helpers.SetLayerRecursively(podium, podiumData[i].podiumParent.gameObject.layer);

                UnlockableColour unlockableColour = Global.settings.colours[readyInfoList[i].equip.colour];
                podiumData[i].playerBlob.SwapMaterial(unlockableColour.innerMaterial, unlockableColour.outerMaterial);

                podiumData[i].podiumPFX.SetActive(true);
                podiumData[i].playerBlob.gameObject.SetActive(true);

                // Turning the spawn effect off and back on restarts it, so it replays on every
                // refresh for each filled slot, not only when a player first arrives.
                if(podiumData[i].onSpawnPFX)
                {
                    podiumData[i].onSpawnPFX.SetActive(false);
                    podiumData[i].onSpawnPFX.SetActive(true);
                }
            }
            else
            {
                // Slots past the end of the list revert to the empty podium with the waiting label
                // shown. For example, with three players and five podiums, slots 3 and 4 are
                // empty.
                Helpers.RemoveAllChildren(podiumExtraData[i].levelIconParent);
                podiumExtraData[i].waiting.gameObject.SetActive(true);
                podiumExtraData[i].Ready.SetActive(false);

                podiumData[i].playerBlob.gameObject.SetActive(false);
                Helpers.RemoveAllChildren(podiumData[i].podiumParent);
                GameObject podium = Instantiate(Global.settings.emptyPodium, podiumData[i].podiumParent);
                Helpers.SetLayerRecursively(podium, podiumData[i].podiumParent.gameObject.layer);

                podiumData[i].podiumPFX.SetActive(false);
            }
        }

        if (FriendsManager.Instance.isRoomHost)
        {
            // For a host, the button is clickable as START only when every guest is ready;
            // otherwise it is disabled and shown grey.
            if (canStartGame)
            {
                statusButton.enabled = true;
                ResetStatusButton(ButtonType.START);
            }
            else
            {
                statusButton.enabled = false;
                ResetStatusButton(ButtonType.GRAY);
            }
        }
        else
        {
            // The local player's own entry, found anew; a guest not yet in the list is shown READY.
            tempGameFriendInfo = readyInfoList.Find(a => a.userID == PlayfabManager.instance.UserID);
            // For a guest, a READY_GAME entry shows CANCEL, which also starts the tip animation;
            // any other status shows READY.
            if (tempGameFriendInfo != null && tempGameFriendInfo.status == ChatManager.UserStatus.READY_GAME)
            {
                ResetStatusButton(ButtonType.CANCEL);
            }
            else
            {
                ResetStatusButton(ButtonType.READY);
            }
        }
    }

    /// <summary>
    /// Called every 0.5 seconds by InvokeRepeating once CANCEL is shown. It cycles the suffix "" to
    /// "." to ".. " to "..." and back to "", writing it after the fixed tip text; any unknown value
    /// restarts at empty.
    /// </summary>
    private void HostTipText()
    {
        switch (tip)
        {
            case "":
                tip = ".";
                break;
            case ".":
                tip = ".. ";
                break;
            case ".. ":
                tip = "...";
                break;
            case "...":
                tip = string.Empty;
                break;
            default:
                tip = string.Empty;
                break;
        }

        tipText.text = string.Format("Waiting host to start{0}", tip);
    }


    public void ClickState()
    {
        // The cache can still be empty if UpdateStatus never found the local user, so the full
        // list is searched; this search does not skip entries that left the room.
        if (tempGameFriendInfo == null)
        {
            tempGameFriendInfo = FriendsManager.Instance.ReadyRoomList.Find(user => user.userID == PlayfabManager.instance.UserID);
        }

        if (FriendsManager.Instance.isRoomHost)
        {
            // The host branch does not check canStartGame here; UpdateStatus disables the button
            // while any guest is not ready.
            FriendsManager.Instance.StartGame();
        }
        else if (tempGameFriendInfo == null)
        {
            // A guest not yet in the room's list has nothing to ready.
            return;
        }
        else if (tempGameFriendInfo.status != ChatManager.UserStatus.READY_GAME)
        {
            // Readying starts a three-second lock: the button is disabled and shows CANCEL(3), and
            // count drops to 2 before ResetStatus begins ticking once a second after a one-second
            // delay.
            FriendsManager.Instance.SetReady(true);
            backButton.gameObject.SetActive(false);
            count = 3;
            statusButton.enabled = false;
            statusText.text = string.Format("<color=#767676FF>CANCEL({0})</color>", count);
            statusImage.sprite = loadSprite("MM_btn_tint");
            count--;
            InvokeRepeating("ResetStatus", 1, 1);
        }
        else
        {
            // Cancelling stops the tip animation and hides the tip before the ready flag is
            // cleared, then returns the button to READY.
            CancelInvoke("HostTipText");
            tipText.gameObject.SetActive(false);
            FriendsManager.Instance.SetReady(false);
            ResetStatusButton(ButtonType.READY);
        }
    }

    /// <summary>
    /// Countdown tick. With count starting at 2 it shows CANCEL(2), then CANCEL(1). On the third
    /// tick, with count at 0, it switches to the live CANCEL face, re-enables the button and stops
    /// itself, leaving count at -1.
    /// </summary>
    private void ResetStatus()
    {
        if (count > 0)
        {
            statusText.text = string.Format("<color=#767676FF>CANCEL({0})</color>", count);
        }
        else
        {
            ResetStatusButton(ButtonType.CANCEL);
            statusButton.enabled = true;
            CancelInvoke("ResetStatus");
        }

        count--;
    }

    [Serializable]
    public class PodiumExtraData
    {
        /// <summary>
        /// UI parts of one slot, read at the same index as podiumData.
        /// </summary>
        public Transform levelIconParent;
        public Text waiting;
        public GameObject Ready;
    }

    private void ResetStatusButton(ButtonType type)
    {
        switch (type)
        {
            // START and READY let the player leave unless onboarding. CANCEL hides the back button
            // and restarts the tip animation from empty after one second, cancelling any earlier
            // HostTipText repetition first so the calls do not stack.
            case ButtonType.START:
                statusText.text = "<color=#0C9440FF>START</color>";
                statusImage.sprite = loadSprite("MM_btn_teal");
                backButton.gameObject.SetActive(!onboarding);
                break;
            case ButtonType.READY:
                statusText.text = "<color=#0C9440FF>READY</color>";
                statusImage.sprite = loadSprite("MM_btn_teal");
                backButton.gameObject.SetActive(!onboarding);
                break;
            case ButtonType.CANCEL:
                statusText.text = "<color=#9C571BFF>CANCEL</color>";
                statusImage.sprite = loadSprite("MM_btn_gold");
                backButton.gameObject.SetActive(false);
                tip = string.Empty;
                tipText.gameObject.SetActive(true);
                CancelInvoke("HostTipText");
                InvokeRepeating("HostTipText", 1, 0.5f);
                break;
            case ButtonType.GRAY:
                // GRAY changes only the text and sprite, leaving the back button and tip as they
                // were.
                statusText.text = "<color=#767676FF>START</color>";
                statusImage.sprite = loadSprite("MM_btn_tint");
                break;
            default:
                break;
        }
    }

    private Sprite loadSprite(string spriteName)
    {
        // Resources.Load runs on every call and returns null if no sprite of that name is found in
        // a Resources folder.
        return Resources.Load<Sprite>(spriteName);
    }

    public void LeaveRoom()
    {
        // The room is left first, then the screen fades back to the main menu panel.
        FriendsManager.Instance.LeaveReadyRoom();

        ChestFadeOut.instance.FadeOutChest(PanelID.MainMenu);
    }

    public void ChangedRoomHost()
    {
        // Both repeating timers are stopped and the tip hidden; the status button's face is not
        // changed here.
        CancelInvoke("HostTipText");
        CancelInvoke("ResetStatus");
        tipText.gameObject.SetActive(false);
        backButton.gameObject.SetActive(!onboarding);
    }
}
