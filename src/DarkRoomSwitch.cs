using UnityEngine;

/// <summary>
/// Shows the dark room for half a second each time this object is enabled.
/// </summary>
public class DarkRoomSwitch : MonoBehaviour
{
    public Transform DarkRoomObj;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnEnable()
    {
        DarkRoomObj.gameObject.SetActive (true);
        Invoke("DisableObj", 0.5f);
    }

    void DisableObj()
    {
        DarkRoomObj.gameObject.SetActive(false);
    }
}
