// Stand-in for the host framework's Aitex.Core.Util.Singleton<T> (the framework can't be had):
// one shared Instance per type, usable as a base class.
namespace Aitex.Core.Util
{
    public class Singleton<T> where T : class, new()
    {
        private static readonly T instance = new T();

        public static T Instance
        {
            get { return instance; }
        }
    }
}
