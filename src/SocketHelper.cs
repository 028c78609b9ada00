/*
 * Socket helpers that configure TCP keep-alive timing and probe whether a connection still accepts
 * sends.
 */
using System;
using System.Net.Sockets;

internal static class SocketHelper
{
	public static void SetKeepAlive(Socket socket, TimeSpan keepAliveTime, TimeSpan keepAliveInterval)
	{
		socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, optionValue: true);
		// Times are converted to whole milliseconds as uint, so 30 seconds becomes 30000.
		uint time = (uint)keepAliveTime.TotalMilliseconds;
		uint interval = (uint)keepAliveInterval.TotalMilliseconds;
		// The buffer holds three uints: an on/off flag, the idle time and the interval. The flag
		// slot receives the time value, which is nonzero for any positive time.
		byte[] values = new byte[sizeof(uint) * 3];
		BitConverter.GetBytes(time).CopyTo(values, 0);
		BitConverter.GetBytes(time).CopyTo(values, sizeof(uint));
		BitConverter.GetBytes(interval).CopyTo(values, sizeof(uint) * 2);
		socket.IOControl(IOControlCode.KeepAliveValues, values, null);
	}

	public static bool IsConnected(Socket socket)
	{
		bool blocking = socket.Blocking;
		try
		{
			// Sends zero bytes in non-blocking mode. Success or WouldBlock means the socket is
			// still connected, and any other socket error means it is not.
			byte[] buffer = new byte[0];
			socket.Blocking = false;
			socket.Send(buffer, 0, SocketFlags.None);
			return true;
		}
		catch (SocketException ex)
		{
			if (ex.NativeErrorCode == (int)SocketError.WouldBlock)
			{
				return true;
			}
			return false;
		}
		finally
		{
			// Restores the caller's blocking mode whatever the outcome.
			socket.Blocking = blocking;
		}
	}
}
