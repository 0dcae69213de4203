/*
 * Fills GlobalValue.Customer with the machine name, an IPv4 address and the MAC address of the
 * adapter that has that address. It returns true only when an IPv4 address was found. Adapters
 * that are up and are not loopback are tried, those with a gateway first. Any error is logged, and
 * the result then depends on what had been filled before it.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using log4net;
using IxnoRia.GlobalValues;

namespace IxnoRia.Common
{
    /// <summary>
    /// 이 PC 의 시스템 이름, IP 주소, MAC 주소 (로그인 기록과 이중 로그인 확인에 쓴다).
    /// </summary>
    public class SystemInfo
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>GlobalValue.Customer.SYSTEM_NAME, LOCAL_IP, MAC_ADDRESS 를 채운다.</summary>
        public bool GetInfo()
        {
            GlobalValue.Customer.SYSTEM_NAME = Environment.MachineName;
            // Both are reset first, so a lookup that finds nothing reports false instead of
            // keeping values from an earlier call.
            GlobalValue.Customer.LOCAL_IP = "";
            GlobalValue.Customer.MAC_ADDRESS = "";

            try
            {
                // 동작중인 (루프백이 아닌) 네트워크 중 IPv4 주소가 있는 첫번째 것, 게이트웨이가 있는 것을 먼저
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .OrderByDescending(n => n.GetIPProperties().GatewayAddresses.Count > 0)
                    .ToArray();

                // OrderByDescending on a bool puts adapters with a gateway first and, as a stable
                // sort, keeps the system order within each group.
                foreach (NetworkInterface nic in interfaces)
                {
                    UnicastIPAddressInformation address = nic.GetIPProperties().UnicastAddresses
                        .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                    if (address == null) continue;

                    GlobalValue.Customer.LOCAL_IP = address.Address.ToString();
                    // Each byte becomes two uppercase hex digits joined by dashes; for example,
                    // bytes 0, 26 and 43 give 00-1A-2B.
                    GlobalValue.Customer.MAC_ADDRESS = string.Join("-", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
                    break;
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("시스템 정보 확인 에러 : {0}", ex.Message));
            }

            log.Debug(string.Format("SYSTEM_NAME : {0}, LOCAL_IP : {1}, MAC_ADDRESS : {2}", GlobalValue.Customer.SYSTEM_NAME, GlobalValue.Customer.LOCAL_IP, GlobalValue.Customer.MAC_ADDRESS));
            return GlobalValue.Customer.LOCAL_IP.Length > 0;
        }
    }
}
