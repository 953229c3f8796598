/// <summary>
/// Every frame, shows or hides all child objects based on comma-separated GameState keys. Any true
/// key in disableKey hides them and takes priority. Otherwise, any true key in enableKey shows
/// them. With neither true they are hidden, and isActive only skips a redundant hide. Children
/// start hidden in Awake.
/// </summary>
public class EventSet : UnityEngine.MonoBehaviour
{
    [UnityEngine.Header("Trigger:常時監視、Disable優先、複数フラグは,区切りでor")]

    public string disableKey;

    public string enableKey;

    private bool isActive;

    private GameState gs;

    private void Awake()
    {
        this.gs = GameState.Instance;
        this.SetChildren(false);
    }

    private void SetChildren(bool t)
    {
        this.isActive = t;
        foreach (UnityEngine.Transform child in base.transform) {
            child.gameObject.SetActive(t);
        }
    }

    private void Update()
    {
        string[] keys = this.disableKey.Split(new char[] { ',' });
        for (int i = 0; i < keys.Length; i++) {
            if (this.gs.GetKeyAsBool(keys[i])) {
                this.SetChildren(false);
                return;
            }
        }
        keys = this.enableKey.Split(new char[] { ',' });
        for (int j = 0; j < keys.Length; j++) {
            if (this.gs.GetKeyAsBool(keys[j])) {
                this.SetChildren(true);
                return;
            }
        }
        if (this.isActive) {
            this.SetChildren(false);
        }
    }
}
