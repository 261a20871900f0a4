/*
 * Lets response payloads say whether their required parts are present.
 */
namespace PrileRex.Common.Models.ApiServer.Results
{
    public interface IResponseData
    {
        bool IsValid();
    }
}
