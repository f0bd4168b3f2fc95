// Stand-in for TabTale PSDK's PsdkSingleton (TabTale PSDK is not available here): the one instance
// of a PSDK service, made on first use.
namespace TabTale.Plugins.PSDK
{
    public class PsdkSingleton<T> where T : class, new()
    {
        private static T sInstance;

        /// <summary>The service; never null.</summary>
        public static T Instance
        {
            get
            {
                if (sInstance == null) sInstance = new T();
                return sInstance;
            }
        }
    }
}
