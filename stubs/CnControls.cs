// Replacement for the CN Controls joystick package: the joystick axes come from the engine
// stand-in's axes, which the host sets.
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => UnityEngine.Input.GetAxis(axisName);
    }
}
