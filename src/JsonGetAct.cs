namespace SQLite加密视频文件解码
{
    class JsonGetAct
    {
		public string app_id { get; set; }

		/// <summary>
		/// is_stop and is_update are strings, so callers compare text rather than test a bool.
		/// </summary>
		public string is_stop { get; set; }

		public string is_update { get; set; }

		public string link_info { get; set; }
	}
}
