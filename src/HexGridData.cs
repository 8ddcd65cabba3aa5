/*
 * Declares an empty class with no members.
 */
namespace TimeManagerEngine
{
    public class HexGridData
    {
    }
}
