// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
namespace Autodesk.Revit.DB
{
    // Ownership and updates come from the model file (an element's owner and updates attributes).
    public static class WorksharingUtils
    {
        public static CheckoutStatus GetCheckoutStatus(Document document, ElementId elementId, out string owner)
        {
            Element e = document.GetElement(elementId);
            owner = e?.Owner ?? string.Empty;
            if (string.IsNullOrEmpty(owner)) return CheckoutStatus.NotOwned;
            return owner == document.Application?.Username ? CheckoutStatus.OwnedByCurrentUser : CheckoutStatus.OwnedByOtherUser;
        }

        public static ModelUpdatesStatus GetModelUpdatesStatus(Document document, ElementId elementId)
        {
            Element e = document.GetElement(elementId);
            return e == null ? ModelUpdatesStatus.DeletedInCentral : e.UpdatesStatus;
        }
    }

    public enum CheckoutStatus
    {
        OwnedByCurrentUser = 0,
        OwnedByOtherUser = 1,
        NotOwned = 2,
    }

    public enum ModelUpdatesStatus
    {
        CurrentWithCentral = 0,
        NotYetInCentral = 1,
        DeletedInCentral = 2,
        UpdatedInCentral = 3,
    }
}
