/*
 * Pairs an integer return code with a string return value in one value type.
 */
namespace Ixdalor.Core.Base.Bridge
{
    public struct CommandResult{
        public int retCode;
        public string retValue;
    }
}
