/*
 * Adds the true and false button labels, defaulting to "Oui" and "Non".
 */
namespace BlazorModals.Models
{
    public class BooleanResultModalData : BasicModalData
    {
        public string TrueButton { get; set; } = "Oui";

        public string FalseButton { get; set; } = "Non";
    }
}
