// Stand-in for PlayFab.PlayFabError / PlayFabErrorCode: the error a failed client call reports.
namespace PlayFab
{
    /// <summary>
    /// Values here count from 0, unlike the real service codes.
    /// </summary>
    public enum PlayFabErrorCode
    {
        InvalidParams,
        AccountNotFound,
        NotAuthenticated,
        InsufficientFunds,
        CouponCodeNotFound,
        ItemNotOwned
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;

        public PlayFabError(PlayFabErrorCode error, string message)
        {
            Error = error;
            ErrorMessage = message;
        }

        public string GenerateErrorReport()
        {
            return Error + ": " + ErrorMessage;
        }
    }
}
