using VelviNex.Entities;

namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Saves pre-orders and checks passwords for duplicates.
    /// </summary>
    public interface IPreOrderProxyContract
    {
        PreOrder Save(PreOrder preorder);
        bool IsDuplicatePassword(string password);
    }
}
