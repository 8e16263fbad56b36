# Stand-in for SQL Server: speaks the TDS that System.Data.SqlClient uses here, accepts any
# login, runs no SQL and appends each committed statement to FILE.
# Usage: python3 stubs/sqlserver.py PORT FILE
import socket, struct, sys, threading

DONE = b'\xfd' + bytes(12)


def record(sent):
    with open(sys.argv[2], 'a') as f:
        f.writelines(s + '\n' for s in sent)


def envchange(kind, new, old=b''):
    body = bytes([kind, len(new)]) + new + bytes([len(old)]) + old
    return b'\xe3' + struct.pack('<H', len(body)) + body


def serve(c):
    f, tran = c.makefile('rb'), None
    while True:
        data, status = b'', 0
        while not status & 1:
            head = f.read(8)
            if len(head) < 8:
                return c.close()
            kind, status, n = struct.unpack('>BBH4x', head)
            data += f.read(n - 8)
        body = data[int.from_bytes(data[:4], 'little'):]  # past ALL_HEADERS
        if kind == 0x12:  # PRELOGIN: VERSION, ENCRYPTION not supported
            out = b'\0\0\x0b\0\x06\x01\0\x11\0\x01\xff' + bytes(6) + b'\x02'
        elif kind == 0x10:  # LOGIN7: collation, LOGINACK
            out = envchange(7, b'\x09\x04\xd0\0\x34') + b'\xad\x0a\0\x01\x74\0\0\x04' + bytes(5) + DONE
        elif kind == 0x0e:  # transaction manager: 5 begin, 7 commit, 8 rollback
            if body[0] == 5:
                tran, out = [], envchange(8, bytes(8))
            else:
                if body[0] == 7:
                    record(tran)
                tran, out = None, envchange(body[0] + 2, b'', bytes(8))
            out += DONE
        else:
            if kind == 1:  # SQL batch
                sent, out = [body.decode('utf-16le')], DONE
            else:  # RPC sp_executesql: statement (no name), declaration, then each value
                i, values = 6, []
                while i < len(body):
                    n = body[i] * 2 + 1
                    size = struct.unpack('<H', body[i + n + 9:i + n + 11])[0]
                    values.append(body[i + 1:i + n].decode('utf-16le') + ' = ' + body[i + n + 11:i + n + 11 + size].decode('utf-16le'))
                    i += n + 11 + size
                sent, out = [values[0][3:]] + values[2:], b'\x79' + bytes(4) + b'\xfe' + bytes(12)
            if tran is None:
                record(sent)
            else:
                tran += sent
        c.sendall(struct.pack('>BBH4x', 4, 1, len(out) + 8) + out)


server = socket.create_server(('127.0.0.1', int(sys.argv[1])))
while True:
    threading.Thread(target=serve, args=(server.accept()[0],), daemon=True).start()
