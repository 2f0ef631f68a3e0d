using UnityEngine;

/// <summary>
/// 武器發射器
/// </summary>
public abstract class Emitter : SelfTransformMonoBehaviour
{
    /// <summary>
    /// num selects the emit pattern; what each value does depends on the subclass.
    /// </summary>
    public abstract void Emit(int num = 1);
}
