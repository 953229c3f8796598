/// <summary>
/// Copies y into z every frame, so depth order follows vertical position.
/// </summary>
public class YtoZ : UnityEngine.MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        UnityEngine.Vector3 position = base.transform.position;
        position.z = position.y;
        base.transform.position = position;
    }
}
