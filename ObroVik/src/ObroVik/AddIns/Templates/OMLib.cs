/*
 * Declares a callback that receives progress arguments and returns an untyped object result.
 */
namespace ObroVik.AddIns.Templates
{
    public delegate object ProgressMethodRet(ProgressValueArgs e);
}
