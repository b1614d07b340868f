using UnityEngine;
using UnityEngine.UI;

public class Rotator : MonoBehaviour
{
    #region Update Function
    // Update is called once per frame
    void Update()
    {


        // Turns 0.3 degrees about Z per frame, so the speed depends on frame rate.
        transform.Rotate(0, 0, 0.3f);
    }
    #endregion


}
