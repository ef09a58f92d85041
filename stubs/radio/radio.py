#!/usr/bin/env python3
"""Stand-in for a P25 or IDAS radio on its serial port (the Test radio and the serial battery log
can use the same link; the Test radio probe is answered too). It opens a pseudo-terminal, links its slave side as /dev/ttyUSBn (Mono's
SerialPort.GetPortNames lists only ttyS*/ttyUSB*/ttyACM*), answers the monitor's link check and
sends unit reports framed as STX sentence ETX.

Every token of the wire protocol is one of the program's hidden strings, so the sentences are
built from the string table's ids exactly as the program's stand-in table gives them ("str" + id):
  link check in : *<s294>,<id>,<s411>,        reply: *<s301>,<id>,<s411>
  GPS report    : *TR,<id>,<s496>,<s539>,<talk group>,<unit>,x,<rssi>,<s554>,"<GGA line>"
  no-GPS report : *TR,<id>,<s517>,<s539>,<talk group>,<unit>,x,<rssi>
with <id> = s532 (P25) or s561 (IDAS). Mono 6.8 needs stubs/radio/libptyshim.so preloaded to open
the pty (see ptyshim.c).

  python3 stubs/radio/radio.py --kind p25 --link /dev/ttyUSB7
"""
import argparse
import os
import select
import signal
import sys
import time
import tty


def s(n):
    """The stand-in string table's text for id n."""
    return "str%d" % n


def frame(sentence):
    return b"\x02" + sentence.encode("ascii") + b"\x03"


def gps_report(dev, talk_group, unit, rssi, lat, lon):
    # GGA: contains s68967, field 6 (fix quality) is s69217, lat/lon ddmm.mmmm, altitude field 9.
    gga = "%s,123519,%s,N,%s,E,%s,08,0.9,545.4,M,46.9,M,,*47" % (s(68967), lat, lon, s(69217))
    return "*TR,%s,%s,%s,%d,%d,x,%d,%s,\"%s\"" % (dev, s(496), s(539), talk_group, unit, rssi, s(554), gga)


def plain_report(dev, talk_group, unit, rssi):
    return "*TR,%s,%s,%s,%d,%d,x,%d" % (dev, s(517), s(539), talk_group, unit, rssi)


def main():
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--kind", choices=["p25", "idas"], default="p25")
    ap.add_argument("--link", default="/dev/ttyUSB7")
    ap.add_argument("--units", default="1001,1002")
    ap.add_argument("--talk-group", type=int, default=4321)
    ap.add_argument("--interval", type=float, default=1.0)
    args = ap.parse_args()

    signal.signal(signal.SIGTERM, lambda *_: (_ for _ in ()).throw(KeyboardInterrupt()))
    dev = s(532) if args.kind == "p25" else s(561)
    units = [int(u) for u in args.units.split(",")]

    master, slave = os.openpty()
    tty.setraw(slave)
    os.set_blocking(master, False)
    if os.path.lexists(args.link):
        os.unlink(args.link)
    os.symlink(os.ttyname(slave), args.link)
    print("radio %s (%s) on %s -> %s" % (args.kind, dev, args.link, os.ttyname(slave)), flush=True)

    buf = b""
    step = 0
    next_send = time.time() + args.interval
    try:
        while True:
            r, _, _ = select.select([master], [], [], max(0.0, next_send - time.time()))
            if r:
                try:
                    data = os.read(master, 4096)
                except (BlockingIOError, OSError):
                    data = b""
                buf += data
                while b"\x03" in buf:
                    head, _, buf = buf.partition(b"\x03")
                    body = head[head.rfind(b"\x02") + 1:].decode("ascii", "replace")
                    print("rx %r" % body, flush=True)
                    parts = body.split(",")
                    # The link check: answer with the reply type, echoing id and status.
                    if len(parts) >= 3 and parts[0] == "*" + s(294):
                        reply = "*%s,%s,%s" % (s(301), parts[1], parts[2])
                        send(master, reply)
                    # Test radio's probe (its packet is the format text s47914 here): the key reply.
                    elif body == s(47914):
                        send(master, "*%s,%s,%s,OK" % (s(301), s(373), s(378)))
            if time.time() >= next_send:
                unit = units[step % len(units)]
                rssi = -60 - step % 20
                if step % 2 == 0:
                    send(master, gps_report(dev, args.talk_group, unit, rssi, "%09.4f" % (4807.038 + step * 0.01), "%010.4f" % (1131.0 + step * 0.01)))
                else:
                    send(master, plain_report(dev, args.talk_group, unit, rssi))
                step += 1
                next_send = time.time() + args.interval
    except KeyboardInterrupt:
        pass
    finally:
        if os.path.islink(args.link):
            os.unlink(args.link)


def send(master, sentence):
    try:
        os.write(master, frame(sentence))
        print("tx %r" % sentence, flush=True)
    except (BlockingIOError, OSError) as ex:
        print("tx dropped (%s)" % ex, flush=True)


if __name__ == "__main__":
    sys.exit(main())
