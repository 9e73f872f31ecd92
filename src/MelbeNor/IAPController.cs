/*
 * Wraps AppStore for one product. Purchase and Restore forward to the store and pass its answer on
 * as PurchaseEvent or RestoreCompletedEvent, and MainMenuFSMEngine uses those to clear its busy
 * state.
 */
using System;
using UnityEngine;
using RalsaZa.Core;
using RalsaZa.Delegates;

namespace MelbeNor
{
	/// <summary>
	/// Buys and restores the moves' product through the app store.
	/// </summary>
	public class IAPController : MonoSingleton<IAPController>
	{
		public event BoolDelegate PurchaseEvent;
		public event Action RestoreCompletedEvent;

		[SerializeField]
		private string m_ProductID = "moves.full";

		public string[] GetPurchases()
		{
			return AppStore.GetPurchases();
		}

		public void Purchase()
		{
			AppStore.Purchase(m_ProductID, (b) =>
			{
				// The event is read when the store answers, even when that happens within the
				// call; with no subscriber the answer is dropped.
				if (PurchaseEvent != null)
				{
					PurchaseEvent.Invoke(b);
				}
			});
		}

		public void Restore()
		{
			AppStore.Restore(() =>
			{
				if (RestoreCompletedEvent != null)
				{
					RestoreCompletedEvent.Invoke();
				}
			});
		}
	}
}
