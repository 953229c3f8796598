/// <summary>
/// Lets the player edit the tiles around it with keys. Keys 1 to 3 pick buildMode: 0 breaks a
/// block, 1 builds a block, 2 builds a stair. While the controller is neither moving nor acting, C
/// targets the tile to the right, Z the tile to the left and X the tile above. Holding down moves
/// these targets to down-right, down-left and below. A successful map edit sets controller.isAction
/// for 0.2 s, which blocks further edits and the movement decisions that PlayerController makes.
/// </summary>
public class PlayerBlockBuilder : BuMonoBehaviour
{
    private Controller controller;

    private Map.MapProvider map;

    private System.Collections.IEnumerator BuildBlock(UnityEngine.Vector3 pos)
    {
        if (this.map.BuildBlock(pos)) {
            this.controller.isAction = true;
            yield return this.Sleep(0.2f);
            this.controller.isAction = false;
            yield break;
        }
        yield break;
    }

    private System.Collections.IEnumerator BreakBlock(UnityEngine.Vector3 pos)
    {
        if (this.map.BreakBlock(pos)) {
            this.controller.isAction = true;
            yield return this.Sleep(0.2f);
            this.controller.isAction = false;
            yield break;
        }
        yield break;
    }

    private System.Collections.IEnumerator BuildBlock(int t, UnityEngine.Vector3 pos)
    {
        if (t == 0) {
            if (this.map.BreakBlock(pos)) {
                this.controller.isAction = true;
                yield return this.Sleep(0.2f);
                this.controller.isAction = false;
            }
        }
        else if (t == 1) {
            if (this.map.BuildBlock(pos)) {
                this.controller.isAction = true;
                yield return this.Sleep(0.2f);
                this.controller.isAction = false;
            }
        }
        else if (t == 2) {
            if (this.map.BuildStair(pos)) {
                this.controller.isAction = true;
                yield return this.Sleep(0.2f);
                this.controller.isAction = false;
            }
        }
        yield break;
    }

    private void Start()
    {
        this.controller = base.GetComponent<Controller>();
        this.map = UnityEngine.GameObject.Find("map").GetComponent<Map.MapProvider>();
    }

    public int buildMode;

    private void Update()
    {
        UnityEngine.Vector3 pos = base.transform.position;
        if (GameState.IsWait()) {
            return;
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Alpha1)) {
            this.buildMode = 0;
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Alpha2)) {
            this.buildMode = 1;
        }
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Alpha3)) {
            this.buildMode = 2;
        }
        if (!this.controller.isMoving && !this.controller.isAction) {
            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.C)) {
                if (InputManager.isDown) {
                    base.StartCoroutine(this.BuildBlock(this.buildMode, pos + Map.Tile.DR));
                }
                else {
                    base.StartCoroutine(this.BuildBlock(this.buildMode, pos + Map.Tile.R));
                }
            }
            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Z)) {
                if (InputManager.isDown) {
                    base.StartCoroutine(this.BuildBlock(this.buildMode, pos + Map.Tile.DL));
                }
                else {
                    base.StartCoroutine(this.BuildBlock(this.buildMode, pos + Map.Tile.L));
                }
            }
            if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.X)) {
                if (InputManager.isDown) {
                    base.StartCoroutine(this.BuildBlock(this.buildMode, pos + Map.Tile.D));
                }
                else {
                    base.StartCoroutine(this.BuildBlock(this.buildMode, pos + Map.Tile.U));
                }
            }
        }
    }
}
