/*
 * Callback that a running check polls; true asks it to stop.
 */
namespace GalteRia
{
    public delegate bool CheckCancel();
}
