/*
 * Keeps one shared ServiceManager that creates a FileContentsService and a FileTaskService and
 * exposes them with an application name.
 */
namespace LANLALOR.FileMasterService
{
	public class ServiceManager
	{
		// サービスのインスタンス
		private FileContentsService	 _fileContentsService;
		private FileTaskService		 _fileTaskService;

		public FileContentsService FileContentsService 
		{
			get { return _fileContentsService;}
			set { _fileContentsService = value;}
		}
		
		public FileTaskService FileTaskService 
		{
			get { return _fileTaskService;}
			set { _fileTaskService = value;}
		}
		

		// 呼び出し元のアプリケーション名
		public string ApplicationName
		{
			get {return _applicationName;}
			set {_applicationName = value;}
		}
		private string _applicationName = string.Empty;

		/// <summary>
		/// Private, so GetInstance is the only way to reach the services.
		/// </summary>
		private  ServiceManager()
		{
			_fileContentsService = new FileContentsService();
			_fileTaskService = new FileTaskService();
		}

		// ServiceManager をインスタンス化する（シングルトンパターン）
		public static ServiceManager GetInstance()
		{
			return _instance;
		}

		/// <summary>
		/// A static initializer sets this field, so GetInstance never returns null.
		/// </summary>
		private static ServiceManager _instance = new ServiceManager();
    }

}
