/// <summary>
/// Turns a comma-separated script into a BuSequence and runs it. Uppercase L, R, U and D move one
/// tile; lowercase ones first broadcast SetCharDir, then move. "c:X" only turns, "j:dx:dy:h" jumps,
/// "w:n" waits n times stepTime (so "w:2" passes 0.6), "t:x" adds a BuSpeed step, "a:name"
/// broadcasts PlayAnimation, and Q destroys the object. Faction stays true from setup until the
/// final call runs terminateCallback and clears it. dz records the starting z, and Update only
/// counts waitTimer down.
/// </summary>
public class ScenarioAction : BuAction
{
    private float dz;

    protected float waitTimer;

    protected bool Fmoving;

    protected bool Faction;

    private System.Action terminateCallback;

    /// <summary>
    /// The first character of each token selects the step, and unknown characters are skipped. An
    /// empty token, such as from a trailing comma, makes token[0] throw.
    /// </summary>
    public void ScenarioActionSetup(string _ev, System.Action tc = null)
    {
        this.dz = base.transform.position.z;
        this.Faction = true;
        this.terminateCallback = tc;
        float stepTime = 0.3f;
        string[] tokens = _ev.Split(new char[] { ',' });
        BuSequence buSequence = new BuSequence();
        foreach (string token in tokens) {
            if (token[0] == 'L') {
                buSequence.Add(new BuMoveBy(stepTime, Map.Tile.L));
            }
            else if (token[0] == 'R') {
                buSequence.Add(new BuMoveBy(stepTime, Map.Tile.R));
            }
            else if (token[0] == 'U') {
                buSequence.Add(new BuMoveBy(stepTime, Map.Tile.U));
            }
            else if (token[0] == 'D') {
                buSequence.Add(new BuMoveBy(stepTime, Map.Tile.D));
            }
            else if (token[0] == 'l') {
                buSequence.Add(new BuCall(delegate {
                    base.BroadcastMessage("SetCharDir", Dir8.Left, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }));
                buSequence.Add(new BuMoveBy(stepTime, Map.Tile.L));
            }
            else if (token[0] == 'r') {
                buSequence.Add(new BuCall(delegate {
                    base.BroadcastMessage("SetCharDir", Dir8.Right, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }));
                buSequence.Add(new BuMoveBy(stepTime, Map.Tile.R));
            }
            else if (token[0] == 'u') {
                buSequence.Add(new BuCall(delegate {
                    base.BroadcastMessage("SetCharDir", Dir8.Up, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }));
                buSequence.Add(new BuMoveBy(stepTime, Map.Tile.U));
            }
            else if (token[0] == 'd') {
                buSequence.Add(new BuCall(delegate {
                    base.BroadcastMessage("SetCharDir", Dir8.Down, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }));
                buSequence.Add(new BuMoveBy(stepTime, Map.Tile.D));
            }
            else if (token[0] == 'j') {
                // "j:dx:dy:h" takes tile units scaled by TileSize, and keeps z.
                string[] parts = token.Split(new char[] { ':' });
                UnityEngine.Vector3 offset = new UnityEngine.Vector3(float.Parse(parts[1]) * Map.Tile.TileSize, float.Parse(parts[2]) * Map.Tile.TileSize, 0f);
                buSequence.Add(new BuJumpBy(stepTime, offset, float.Parse(parts[3]) * Map.Tile.TileSize));
            }
            else if (token[0] == 'w') {
                string[] parts = token.Split(new char[] { ':' });
                buSequence.Add(new BuWait(float.Parse(parts[1]) * stepTime));
            }
            else if (token[0] == 't') {
                string[] parts = token.Split(new char[] { ':' });
                buSequence.Add(new BuSpeed(float.Parse(parts[1])));
            }
            else if (token[0] == 'Q') {
                buSequence.Add(new BuCall(delegate {
                    UnityEngine.Object.Destroy(base.gameObject);
                }));
            }
            else if (token[0] == 'c') {
                string[] parts = token.Split(new char[] { ':' });
                if (parts[1] == "L") {
                    buSequence.Add(new BuCall(delegate {
                        base.BroadcastMessage("SetCharDir", Dir8.Left, UnityEngine.SendMessageOptions.DontRequireReceiver);
                    }));
                }
                else if (parts[1] == "R") {
                    buSequence.Add(new BuCall(delegate {
                        base.BroadcastMessage("SetCharDir", Dir8.Right, UnityEngine.SendMessageOptions.DontRequireReceiver);
                    }));
                }
                else if (parts[1] == "U") {
                    buSequence.Add(new BuCall(delegate {
                        base.BroadcastMessage("SetCharDir", Dir8.Up, UnityEngine.SendMessageOptions.DontRequireReceiver);
                    }));
                }
                else if (parts[1] == "D") {
                    buSequence.Add(new BuCall(delegate {
                        base.BroadcastMessage("SetCharDir", Dir8.Down, UnityEngine.SendMessageOptions.DontRequireReceiver);
                    }));
                }
            }
            else if (token[0] == 'a') {
                // "a:name" plays the named clip on this object and its children; parts is
                // captured separately for each token.
                string[] parts = token.Split(new char[] { ':' });
                buSequence.Add(new BuCall(delegate {
                    base.BroadcastMessage("PlayAnimation", parts[1], UnityEngine.SendMessageOptions.DontRequireReceiver);
                }));
            }
        }
        buSequence.Add(new BuCall(delegate {
            if (this.terminateCallback != null) {
                this.terminateCallback();
            }
            this.Faction = false;
        }));
        base.BuActionRun(buSequence);
    }

    public virtual void Update()
    {
        this.waitTimer -= UnityEngine.Time.deltaTime;
    }
}
