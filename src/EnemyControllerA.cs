/// <summary>
/// Walks in its current direction whenever it is idle and unpaused. When the tile ahead is not
/// passable, it still moves that way this time but picks one of four random directions for the next
/// decision, which can be the same blocked direction.
/// </summary>
public class EnemyControllerA : Controller {
    private Dir8 move = Dir8.Left;

    private Dir8[] dir4Random = new Dir8[] { Dir8.Up, Dir8.Down, Dir8.Right, Dir8.Left };

    private Dir8 Dir4Random()
    {
        return this.dir4Random[UnityEngine.Random.Range(0, 4)];
    }

    private void Update()
    {
        if (GameState.IsWait()) {
            return;
        }
        if (this.isMoving) {
            return;
        }
        this.movingDir = this.move;
        if (!this.map.IsThrough(base.transform.position + Map.Tile.DirVector(this.movingDir))) {
            this.move = this.Dir4Random();
        }
    }
}
