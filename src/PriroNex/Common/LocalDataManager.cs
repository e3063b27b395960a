/*
 * Lazily creates a single manager whose constructor calls LoadData, which builds the LocalData
 * exposed as DataBank. Calling LoadData again replaces DataBank with a new instance, whose DataID
 * counter starts back at 0.
 */
using PriroNex.Common;
namespace PriroNex.Common
{
	public class LocalDataManager
	{
		static LocalDataManager m_instance = null;
		LocalData m_local_data;
		bool m_initialized;

		public static LocalDataManager Instance {
			get {
				if (m_instance == null) {
					m_instance = new LocalDataManager ();
				}
				return m_instance;
			}
		}

		public LocalDataManager ()
		{
			m_initialized = false;
			LoadData ();
		}


		public LocalData DataBank {
			get { return m_local_data; }
		}

		public bool IsInitialized {
			get { return m_initialized; }
		}


		public object LoadData ()
		{
			m_local_data =  new LocalData();
			m_initialized = true;
			return m_local_data;
		}
	}
}
