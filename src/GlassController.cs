/// <summary>
/// Moves the object by the input direction each unpaused frame, 2 units per frame or 5 while Fdash
/// is set. Setup centers the horizontal limits on c, so c at x=160 gives a range of 12 to 308, and
/// y stays within 8 to 164. Menu input opens the "mainmenu" scenario.
/// </summary>
public class GlassController : BuMonoBehaviour
{
    private float left = 12f;

    private float right = 300f;

    public void Setup(UnityEngine.Transform c, UnityEngine.Transform p)
    {
        this.left = c.position.x - 160f + 12f;
        this.right = c.position.x + 160f - 12f;
        base.transform.position = p.position;
    }

    private void Update()
    {
        if (GameState.IsWait()) {
            return;
        }
        float d = (!InputManager.Fdash) ? 2f : 5f;
        UnityEngine.Vector3 pos = base.transform.position;
        pos += DirUtil.DirToVector(InputManager.dir8) * d;
        pos.x = UnityEngine.Mathf.Clamp(pos.x, this.left, this.right);
        pos.y = UnityEngine.Mathf.Clamp(pos.y, 8f, 164f);
        base.transform.position = pos;
        if (InputManager.menu) {
            UnityEngine.Debug.Log("mainmenu call");
            ScenarioCreator.instance.Setup("mainmenu");
        }
    }
}
