namespace SQLite加密视频文件解码
{
	public class JsonGetAuth
	{
		public string creat_time { get; set; }

		public string end_time { get; set; }

		/// <summary>
		/// Both counts are int and read as 0 when never assigned.
		/// </summary>
		public int use_num { get; set; }

		public int remain_num { get; set; }

		public string order_man { get; set; }


	}
}
