/*
 * An instance wrapper that forwards to the static cIM2Login.CurrentAuthentication, which may log
 * in again or return null.
 */
namespace PeldeLin
{
    public class cIM2LateAccess
    {

        public cIM2LateAccess()
        {
        }

        public cIM2Authentication CurrentAuthentication
        {
            get
            {
                return cIM2Login.CurrentAuthentication;
            }
        }

    }
}
