/*
 * Declares void callback types that each take one Unity value: a GameObject, vector or touch.
 */
using UnityEngine;
namespace RalsaZa.Delegates.Unity
{
    public delegate void GameObjectDelegate(GameObject go);
    public delegate void Vector3Delegate(Vector3 vec);
    public delegate void Vector2Delegate(Vector2 vec);
    public delegate void TouchDelegate(Touch touch);
}
