/*
 * Declares OpenDB_Connection with no members, so it holds no state or behaviour.
 */
namespace SolvoRio.IXNEDEX.CDSuite
{
    public class OpenDB_Connection
    {

    }
}
