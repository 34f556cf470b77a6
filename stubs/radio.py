#!/usr/bin/env python3
# This file stands in for the radio (a device) so the program can be run and
# tested without hardware. It plays the radio's side of the serial clone
# protocol on one end of a pty pair (see start-radio.sh).
import argparse, os, signal, sys, termios, time, tty

IMAGE_SIZE, FLASH_SIZE = 0x2000, 0x1000
STX, ACK, NAK = 0x02, 0x06, 0x15


def load(path, size, fill):
    data = b""
    if path and os.path.exists(path):
        with open(path, "rb") as f:
            data = f.read(size)
    return bytearray(data + bytes([fill]) * (size - len(data)))


class Port:
    def __init__(self, path):
        self.path, self.fd = path, None

    def open(self):
        self.fd = os.open(self.path, os.O_RDWR | os.O_NOCTTY)
        tty.setraw(self.fd)
        attr = termios.tcgetattr(self.fd)
        attr[3] &= ~(termios.ECHO | termios.ECHONL)
        termios.tcsetattr(self.fd, termios.TCSANOW, attr)

    def byte(self):
        """Next byte from the pty; waits through EOF/EIO (PC end closed)."""
        while True:
            if self.fd is None:
                try:
                    self.open()
                except OSError:
                    time.sleep(0.05)
                    continue
            try:
                b = os.read(self.fd, 1)
            except OSError:
                b = b""
            if b:
                return b[0]
            time.sleep(0.05)

    def send(self, data):
        os.write(self.fd, bytes(data))


def answer(data=b""):
    return bytes([ACK, len(data)]) + bytes(data) + bytes([(len(data) + sum(data)) & 0xFF])


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description="Radio stand-in on a pty")
    ap.add_argument("--port", required=True)
    ap.add_argument("--image", default=os.path.join(here, "..", "src", "default_GALVORIO48B.bin"))
    ap.add_argument("--flash")
    ap.add_argument("--freq-ex", choices=["EX", "NRL"], default="NRL")
    ap.add_argument("--akbk", action="store_true")
    ap.add_argument("--refuse", type=lambda v: int(v, 0), help="answer NAK to memory writes at this address")
    ap.add_argument("--save", required=True)
    a = ap.parse_args()

    image = load(a.image, IMAGE_SIZE, 0x00)
    flash = load(a.flash, FLASH_SIZE, 0xFF)
    start_info = bytes([0 if a.freq_ex == "EX" else 1, 1 if a.akbk else 0])

    def stop(*_):
        print("stopped", flush=True)
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)

    def save():
        tmp = a.save + ".tmp"
        with open(tmp, "wb") as f:
            f.write(image + flash)
        os.replace(tmp, a.save)

    port = Port(a.port)
    port.open()
    print("radio on %s (freq %s, akbk %d)" % (a.port, a.freq_ex, a.akbk), flush=True)
    while True:
        while port.byte() != STX:      # resync: skip to the frame start
            pass
        cmd, hi, lo, n = (port.byte() for _ in range(4))
        addr = (hi << 8) | lo
        data = bytes(port.byte() for _ in range(n)) if cmd in b"Ww" else b""
        ok = port.byte() == (cmd + hi + lo + n + sum(data)) & 0xFF
        mem = image if cmd in b"WR" else flash if cmd in b"wr" else None
        if mem is not None and not (1 <= n <= 16 and addr + n <= len(mem)):
            ok = False
        if not ok or cmd not in b"SEWRwr" or (cmd == ord("W") and addr == a.refuse):
            print("%c %04x %d NAK" % (cmd, addr, n), flush=True)
            port.send([NAK])
            continue
        print("%c %04x %d" % (cmd, addr, n), flush=True)
        if cmd == ord("S"):
            port.send(answer(start_info))
        elif cmd == ord("E"):
            port.send(answer())
            save()
            print("saved %s" % a.save, flush=True)
        elif cmd in b"Ww":
            mem[addr:addr + n] = data
            port.send(answer())
        else:
            port.send(answer(mem[addr:addr + n]))


if __name__ == "__main__":
    main()
