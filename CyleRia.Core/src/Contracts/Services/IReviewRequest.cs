namespace CyleRia.Core.Contracts.Services
{
    public interface IReviewRequest
    {
        /// <summary>
        /// Returs true if succeeded or false if should show negative feedback toast
        /// </summary>
        bool CheckAndFireReviewRequest(bool is5Star);
    }
}
