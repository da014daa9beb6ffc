/*
 * Names five execution environments; Production, listed first, is value zero and so the enum's
 * default.
 */
namespace Domain.Config.ExecutionEnvironment
{
    public enum Environment
    {
        Production,
        Test,
        TorritiaPreTest,
        Local,
        Dev,
    }
}
