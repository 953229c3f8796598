/// <summary>
/// WarpSetup parses "x:y" as integer tile coordinates. For example, "3:2" places the object at 3
/// and 2 times TileSize with z 0, then calls Align with TileSize.
/// </summary>
public class Warp : BuMonoBehaviour
{
    private void _PositionSetup(int x, int y)
    {
        base.transform.position = new UnityEngine.Vector3(x * Map.Tile.TileSize, y * Map.Tile.TileSize, 0f);
        base.transform.Align(Map.Tile.TileSize);
    }

    public void WarpSetup(string t)
    {
        string[] xy = t.Split(new char[] { ':' });
        _PositionSetup(int.Parse(xy[0]), int.Parse(xy[1]));
    }
}
