/// <summary>
/// Top-down player: whenever it is idle and unpaused, copies InputManager.dir4 into movingDir. Menu
/// input opens the "mainmenu" scenario. Start records moveCount after the base setup.
/// </summary>
public class PlayerController2 : Controller {
    private int currentMoveCount;

    private int currentMapId = -1;

    public override void Start()
    {
        base.Start();
        this.currentMoveCount = this.moveCount;
    }

    private void Update()
    {
        if (GameState.IsWait()) {
            return;
        }
        if (this.isMoving) {
            return;
        }
        this.movingDir = InputManager.dir4;
        if (InputManager.menu) {
            UnityEngine.Debug.Log("mainmenu call");
            ScenarioCreator.instance.Setup("mainmenu");
        }
    }
}
