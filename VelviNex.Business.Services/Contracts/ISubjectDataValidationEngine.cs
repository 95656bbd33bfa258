using VelviNex.Entities;

namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Checks subject data.
    /// </summary>
    public interface ISubjectDataValidationEngine
    {
        /// <summary>
        /// False for a null subject or one with neither first nor last name.
        /// </summary>
        bool HasName(SubjectData subject);
    }
}
