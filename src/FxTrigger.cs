/// <summary>
/// On HitEnter, broadcasts Setup to this object and all of its children.
/// </summary>
public class FxTrigger : UnityEngine.MonoBehaviour {
    public void HitEnter()
    {
        base.BroadcastMessage("Setup");
    }
}
