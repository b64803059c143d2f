using UnityEngine;

public class InputManager : MonoBehaviour
{
    bool rMouse;

    // Update is called once per frame
    void Update()
    {
        // True only on the frame the right mouse button goes down.
        rMouse = Input.GetMouseButtonDown(1);
    }
}
