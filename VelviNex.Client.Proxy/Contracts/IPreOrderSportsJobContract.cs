using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Saves a sports pre-order job.
    /// </summary>
    public interface IPreOrderSportsJobContract
    {
        void Save(PreOrderSportsJobInfo preOrderSportsJobInfo);
    }
}
