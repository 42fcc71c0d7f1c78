/*
 * Declares a contract for types that compute a result of type T on request.
 */
namespace RENVOTEC.Crawler.API.Plugins.Operators {
    public interface IValuesComputeResult<T> {
        T ComputeResult();
    }
}
