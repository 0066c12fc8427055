/*
 * Base for handlers that build a module's reply to one received message.
 */
namespace SecsGem.Core.Responser
{
    public abstract class SecsMessageResponser
    {
        public abstract SecsMessage Reply(string moduleName, SecsMessage secsMessage);
    }
}
