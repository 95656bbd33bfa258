/*
 * Plain data holder pairing a display value with a property name and an active flag.
 */
namespace VelviNex.Entities
{
    public class PreOrderSportsField
    {
        public int PreOrderSportFieldId { get; set; }
        public string DisplayValue { get; set; }
        public string PropertyName { get; set; }
        public bool IsActive { get; set; }

    }
}
