using System;
using System.Net.Sockets;

internal static class SocketHelper
{
	public static void SetKeepAlive(Socket socket, TimeSpan keepAliveTime, TimeSpan keepAliveInterval)
	{
		socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, optionValue: true);
		uint value = (uint)keepAliveTime.TotalMilliseconds;
		uint value2 = (uint)keepAliveInterval.TotalMilliseconds;
		int num = System.Runtime.InteropServices.Marshal.SizeOf(typeof(uint));
		byte[] array = new byte[num * 3];
		BitConverter.GetBytes(value).CopyTo(array, 0);
		BitConverter.GetBytes(value).CopyTo(array, num);
		BitConverter.GetBytes(value2).CopyTo(array, num * 2);
		socket.IOControl(IOControlCode.KeepAliveValues, array, null);
	}

	public static bool IsConnected(Socket socket)
	{
		bool blocking = socket.Blocking;
		try
		{
			byte[] buffer = new byte[0];
			socket.Blocking = false;
			socket.Send(buffer, 0, SocketFlags.None);
			return true;
		}
		catch (SocketException ex)
		{
			if (ex.NativeErrorCode.Equals(10035))
			{
				return true;
			}
			return false;
		}
		finally
		{
			socket.Blocking = blocking;
		}
	}
}
