using UnityEngine;

/// <summary>
/// 单位
/// </summary>
public class Unit : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    /// <summary>
    /// Override point for subclasses; the base version does nothing.
    /// </summary>
    public virtual void Init()
    {

    }
}
