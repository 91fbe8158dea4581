// Stand-in for the IceEngine facade: notifications by name, with an optional body, reach the
// observers that the host registered for that name (Facade.registerObserver).
using System;
using System.Collections.Generic;

namespace IceEngine.Interfaces{
	public interface IFacade{
		void SendNotification(string notificationName,object body=null);
	}
}

namespace IceEngine.Patterns{
	public class Facade : IceEngine.Interfaces.IFacade{
		public static readonly Facade Instance=new Facade();
		Dictionary<string,List<Action<string,object>>> observers=new Dictionary<string,List<Action<string,object>>>();

		public void registerObserver(string notificationName,Action<string,object> observer){
			if(!observers.ContainsKey(notificationName)) observers[notificationName]=new List<Action<string,object>>();
			observers[notificationName].Add(observer);
		}

		public void SendNotification(string notificationName,object body=null){
			if(observers.TryGetValue(notificationName,out var list)){
				foreach(var observer in list) observer(notificationName,body);
			}
		}
	}
}
