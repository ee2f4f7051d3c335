// Stand-in for EasyMobile's store review: the rating request is logged.
using UnityEngine;

namespace EasyMobile
{
    public static class StoreReview
    {
        public static bool CanRequestRating()
        {
            return true;
        }

        public static void RequestRating()
        {
            Debug.Log("StoreReview.RequestRating");
        }
    }
}
