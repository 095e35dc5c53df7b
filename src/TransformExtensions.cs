using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Sets the same local scale on all three axes.
    /// </summary>
    public static void SetUniformLocalScale(this Transform transform, float scale)
    {
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
