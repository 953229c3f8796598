/// <summary>
/// Plays the animator's default clip when Setup arrives, such as from FxTrigger's broadcast.
/// </summary>
public class RoomlightController : BuAction
{
    private tk2dSpriteAnimator anim;

    private void Start()
    {
        this.anim = base.GetComponent<tk2dSpriteAnimator>();
    }

    public void Setup()
    {
        this.anim.Play();
    }

    private void Update()
    {
    }
}
