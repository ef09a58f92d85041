#!/usr/bin/env python3
"""Stand-in for the LTE GPS server that the Event log window (EventLogForm ->
GpsConnectionManager -> UdpDiscoveryClient) talks to over UDP.

Speaks the framing the program reads (DevicePacket): every datagram holds frames of a
2-byte big-endian length followed by that many bytes of text. Any datagram from the
program counts as its authorization and is answered with one frame holding both
authorization-reply markers; after that each unit's record is sent every few seconds,
one record per datagram, as DevicePacket's key=value lines joined by the line separator.
Separator and markers come from the program's hidden string table, which here returns
"str" + id (stubs/StringTable.cs), so this only works against that stand-in table.

Start it, then point the program at it: LTEGPSIPAddress 127.0.0.1 (and LTEGPSUDPPort
to --port) in the settings (File > Settings, LTE tab), model Extended, Event log button.
  python3 stubs/lte-device.py [--port 24100] [--units 101,102] [--tenant 1] [--interval 5]
"""
import argparse
import socket
import struct
import time


def s(string_id):
    """The program's hidden string for id, as the stand-in table gives it."""
    return "str%d" % string_id


SEPARATOR = s(12377)                 # GpsConnectionManager.ParseResponse: line separator
AUTH_OK = s(53846) + s(53857)        # both auth-reply markers: Alignment.Success
RMC = s(68960)                       # GpsFixParser.ParseLine: RMC sentence marker
RMC_VALID = s(69148)                 # GpsFixParser.ParseRmc: status field of a valid fix


def frame(text):
    data = text.encode("utf-8")
    return struct.pack(">H", len(data)) + data


def record(tenant, unit, count):
    """One unit record; the status and the fix change with count."""
    t = time.gmtime()
    hhmmss = time.strftime("%H%M%S", t)
    ddmmyy = time.strftime("%d%m%y", t)
    lat = "%09.4f" % (4807.038 + unit % 100 * 0.01 + count * 0.001)
    gps = "$GP%s,%s,%s,%s,N,01131.000,E,022.4,084.4,%s,003.1,W" % (RMC, hhmmss, RMC_VALID, lat, ddmmyy)
    lines = [
        "tn=%s" % tenant,
        "uid=%d" % unit,
        "type=3",
        "ant=1",
        "reg=1",
        "sts=%d" % (110 if count % 3 == 0 else count % 3),
        "g_type=0",
        "gps1=" + gps,
    ]
    return SEPARATOR.join(lines)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--host", default="127.0.0.1")
    parser.add_argument("--port", type=int, default=24100)
    parser.add_argument("--units", default="101,102")
    parser.add_argument("--tenant", default="1")
    parser.add_argument("--interval", type=float, default=5.0)
    args = parser.parse_args()
    units = [int(u) for u in args.units.split(",") if u]

    sock = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    sock.bind((args.host, args.port))
    sock.settimeout(0.5)
    print("lte-device: listening on %s:%d" % (args.host, args.port), flush=True)
    client = None
    count = 0
    next_send = 0.0
    while True:
        try:
            data, addr = sock.recvfrom(2048)
            print("lte-device: %d bytes from %s:%d, answering authorization" % (len(data), addr[0], addr[1]), flush=True)
            sock.sendto(frame(AUTH_OK), addr)
            client = addr
        except socket.timeout:
            pass
        if client is not None and time.time() >= next_send:
            for unit in units:
                sock.sendto(frame(record(args.tenant, unit, count)), client)
            print("lte-device: sent %d records to %s:%d" % (len(units), client[0], client[1]), flush=True)
            count += 1
            next_send = time.time() + args.interval


if __name__ == "__main__":
    main()
