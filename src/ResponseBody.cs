/// <summary>
/// Shape of a JSON reply. Constructor defaults stay in place for any key missing from the JSON.
/// </summary>
class ResponseBody
{
	public ResponseBody()
	{
		StateCode = 0;
		StateDescription = string.Empty;
		Vesion = "1.0";
		Handler = string.Empty;
	}

	public int StateCode { get; set; }
	public string StateDescription { get; set; }
	public string Vesion { get; set; }
	public string Handler { get; set; }
	public object Data { get; set; }
}
