/*
 * Launches this object upward and, once gravity brings it below the archive's bottom marker, snaps
 * the shared ArchiveHead to that marker, hides the drop sign, plays the send sound and deactivates
 * itself. Each enable repeats the launch.
 */
using FMODUnity;
using static NewDragAndDrop;
using UnityEngine;
using UnityEngine.Events;
using static OpenCloseArchive;

public class ArchiveVideoSignInStudio : MonoBehaviour
{
    public static ArchiveVideoSignInStudio Instance;
    [EventRef]
    public string SendToArchiveEventRef;

    public GameObject ArchiveHead;

    public Rigidbody2D MyRigidbody;

    void Awake()
    {
        // Gravity is set once here, and the upward push in OnEnable depends on it to bring the
        // object back down.
        MyRigidbody.gravityScale = 3;
    }

    private void OnEnable()
    {
        NewDragAndDropScript.ArchiveHead.transform.position = new Vector3(NewDragAndDropScript.ArchiveHead.transform.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0f, .15f, 0f)).y, 0);
        NewDragAndDropScript.ArchiveDropSign.SetActive(true);
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        MyRigidbody.AddForce(new Vector2(0, 200));
    }
    private void Update()
    {
        // This is checked every frame. Deactivating at the end stops further checks until the next
        // enable.
        if (transform.position.y < OpenCloseArchiveScript.ArchiveBottom.position.y)
        {
            NewDragAndDropScript.ArchiveHead.transform.position = new Vector3(NewDragAndDropScript.ArchiveHead.transform.position.x, OpenCloseArchiveScript.ArchiveBottom.position.y, 0);
            NewDragAndDropScript.ArchiveDropSign.SetActive(false);
            RuntimeManager.PlayOneShot(SendToArchiveEventRef);
            this.gameObject.SetActive(false);
        }

    }
}
