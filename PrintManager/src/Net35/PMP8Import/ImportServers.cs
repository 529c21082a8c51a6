/*
 * Looks up the database ID for each imported server by passing its identifier and the Disabled
 * state to the repository, stores it on the server, and returns that same server.
 */
namespace PrintManager.Net35.PMP8Import {
	using PrintManager.Common;
	using PrintManager.Repositories;
	using System.Runtime.InteropServices.ComTypes;

	public class ImportServers : ImportCollection<PM80Server> {
		public ImportServers(ImportRepository repo) : base(repo) { }

		protected override PM80Server LookupItem(PM80Server server) {
			server.ServiceID = Repository.GetServerID(server.Identifier, ActiveState.Disabled);

			return server;
		}
	}

}
