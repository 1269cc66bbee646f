/*
 * Slides the archive panel between the heights of ArchiveBottom and ArchiveTop at 15 units per
 * second in FixedUpdate. Two static flags drive it: FollowPointer means a move is under way, and
 * IsDown tells which end the panel is at and so which way it goes. ArchiveHead starts a move
 * either way and plays the open or close sound, while CloseArcive starts only a close. When the
 * panel reaches the bottom, its content is reset and hidden along with any open info popup.
 */
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;

public class OpenCloseArchive : MonoBehaviour
{
    [FMODUnity.EventRef]
    public string OpenArchiveEventRef;
    [FMODUnity.EventRef]
    public string CloseArchiveEventRef;
    public static OpenCloseArchive OpenCloseArchiveScript; 
    public Text CapacityText;
    public Transform ArchiveBottom;
    public Transform ArchiveTop;
    public RectTransform ArchiveContentRect;
    public static bool FollowPointer;
    /// <summary>
    /// Starts true to match Awake placing the panel at the bottom.
    /// </summary>
    public static bool IsDown = true;
    private Vector3 FirstArchivePosition;

    void Awake()
    {
        OpenCloseArchiveScript = this;
        // Content is returned to this fixed local position each time the panel opens or finishes
        // closing.
        FirstArchivePosition = new Vector3(290f, -1007f, 0f);
        ArchiveContentRect.localPosition = FirstArchivePosition;
        transform.position = new Vector3(transform.position.x, ArchiveBottom.position.y, transform.position.z);
    }

    void FixedUpdate()
    {
        if (FollowPointer && IsDown)
        {
            
            // Reset on every frame of opening, so the content always appears at its starting
            // point.
            ArchiveContentRect.localPosition = FirstArchivePosition;
           
            transform.Translate(Vector3.up * Time.deltaTime * 15);

            if (transform.position.y >= ArchiveTop.position.y)
            {
                
                FollowPointer = false;
                IsDown = false;
                
                // Snaps to the exact top height, removing any overshoot from the last step.
                transform.position = new Vector3(transform.position.x, ArchiveTop.position.y, transform.position.z);
            }
        }

        // The opening branch clears FollowPointer on arrival, so this branch can't start a descent
        // in the same step.
        if (FollowPointer && !IsDown)
        {
            transform.Translate(Vector3.down * Time.deltaTime * 15);

            if (transform.position.y <= ArchiveBottom.position.y)
            {
                
                IsDown = true;
                FollowPointer = false;
                ArchiveContentRect.localPosition = FirstArchivePosition;
                transform.position = new Vector3(transform.position.x, ArchiveBottom.position.y, transform.position.z);
                ArchiveContentRect.transform.gameObject.SetActive(false);
                if(TelecastInfoController.InfoPopup != null)
                {
                    TelecastInfoController.InfoPopup.SetActive(false);
                }
            }
        }
    }
    
    public void ArchiveHead()
    {
        // Content is activated even when closing; it is hidden only once the panel reaches the
        // bottom.
        ArchiveContentRect.transform.gameObject.SetActive(true);
        FollowPointer = true;
        // The sound is chosen from the state before the move: up plays close, down plays open.
        if (!IsDown)
        {
            RuntimeManager.PlayOneShot(CloseArchiveEventRef, Vector3.zero);
        }
        else
        {
            RuntimeManager.PlayOneShot(OpenArchiveEventRef, Vector3.zero);
        }
    }

    public void CloseArcive()
    {
        // No effect when the panel is already down.
        if(!IsDown)
        {
            FollowPointer = true;
            RuntimeManager.PlayOneShot(CloseArchiveEventRef, Vector3.zero);
            if(TelecastInfoController.InfoPopup != null)
            {
                TelecastInfoController.InfoPopup.SetActive(false);
            }
        }
    }
}
