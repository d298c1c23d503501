/*
 * Declares an empty class whose Execute method does nothing.
 */
namespace BlazorModals
{
    public class _Imports
    {
        protected void Execute()
        {
        }
    }
}
