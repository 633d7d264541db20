/*
 * Contract for an operation result that reports its outcome as a Status.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }
}
