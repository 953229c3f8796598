/// <summary>
/// Forwards Unity trigger enter, exit and stay events as SendMessage calls on this object, using
/// configurable message names and passing the other collider's GameObject. With useTag set, only
/// colliders whose tag appears in hitTag are forwarded. Missing receivers are ignored, and each
/// enter also writes a debug log line.
/// </summary>
public class Hit : BuMonoBehaviour
{
    [UnityEngine.Header("Option")]

    public bool useTag;

    [UnityEngine.HideInInspector]

    public string[] hitTag;

    [UnityEngine.Header("MessageName")]

    public string triggerEnter = "HitEnter";

    public string triggerExit = "HitExit";

    public string triggerStay = "HitStay";

    private void OnTriggerEnter(UnityEngine.Collider other)
    {
        UnityEngine.Debug.Log("hitenter:" + base.gameObject.name + " : " + other.gameObject);
        if (!this.useTag || 0 <= System.Array.IndexOf(this.hitTag, other.tag)) {
            base.SendMessage(this.triggerEnter, other.gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnTriggerExit(UnityEngine.Collider other)
    {
        if (!this.useTag || 0 <= System.Array.IndexOf(this.hitTag, other.tag)) {
            base.SendMessage(this.triggerExit, other.gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnTriggerStay(UnityEngine.Collider other)
    {
        if (!this.useTag || 0 <= System.Array.IndexOf(this.hitTag, other.tag)) {
            base.SendMessage(this.triggerStay, other.gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
    }
}
