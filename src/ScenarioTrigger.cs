/// <summary>
/// Starts the scenario eventName through ScenarioCreator and keeps the returned entity. Setup does
/// nothing while GameState is waiting or once ev is set. Contact starts it on entry with
/// enterStart, on select input while staying, or on up input with upkeyEnable; after a trigger,
/// only isRepeat lets contact try again. autoStart starts it once from Update, where isParallel
/// skips the wait check, and sets "__&lt;eventName&gt;_auto_" to "t". In the editor, autoRename
/// names the object after eventName, with '/' replaced by '_', and gives the first child a "_char"
/// suffix.
/// </summary>
public class ScenarioTrigger : BuMonoBehaviour
{
    [UnityEngine.Header("NAME")]

    public string eventName;

    public bool autoRename = true;

    [UnityEngine.Header("MODE")]

    public bool autoStart;

    public bool enterStart;

    public bool isParallel = true;

    public bool isRepeat;

    public bool isThrough;

    public bool upkeyEnable;

    private bool Ftriggered;

    private bool Fautotriggered;

    private ScenarioEntity ev;

    public void Setup()
    {
        if (GameState.IsWait()) {
            return;
        }
        if (this.ev != null) {
            return;
        }
        UnityEngine.Debug.Log("[ET]event start:" + base.gameObject.name);
        this.ev = ScenarioCreator.instance.Setup(this.eventName);
        this.Ftriggered = true;
    }

    public void HitStay(UnityEngine.GameObject obj)
    {
        if (this.Ftriggered && !this.isRepeat) {
            return;
        }
        if (InputManager.select) {
            this.Setup();
            return;
        }
        if (this.upkeyEnable && InputManager.isUp) {
            this.Setup();
        }
    }

    public void HitEnter(UnityEngine.GameObject obj)
    {
        if (this.Ftriggered && !this.isRepeat) {
            return;
        }
        if (this.enterStart) {
            UnityEngine.Debug.Log("hitenter.FenterAuto");
            this.Setup();
        }
    }

    private void Update()
    {
        if (!this.isParallel && GameState.IsWait()) {
            return;
        }
        if (this.autoStart && !this.Fautotriggered) {
            UnityEngine.Debug.Log("[ET]event autostart:" + this.eventName);
            GameState.Instance.SetKey("__" + this.eventName + "_auto_", "t");
            this.ev = ScenarioCreator.instance.Setup(this.eventName);
            this.Fautotriggered = true;
        }
    }

    private void OnValidate()
    {
        if (this.autoRename && !string.IsNullOrEmpty(this.eventName)) {
            base.gameObject.name = this.eventName.Replace('/', '_');
            if (base.transform.childCount > 0) {
                base.transform.GetChild(0).name = base.gameObject.name + "_char";
            }
        }
    }
}
