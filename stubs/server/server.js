// Stand-in for the game's servers: one socket.io server that plays the game, chat and stats servers,
// and plain HTTP for the files the game fetches (remote ad ids and settings, offers, the update
// check's version file, and the info server's /map/NAME). POST /emit/EVENT[?room=R] with a JSON body
// sends that event to every client (or to a room): the operator's way to send info, notification,
// adsupdate, dc or giveinfo. Usage: node server.js [PORT]
'use strict';
const http = require('http');
const fs = require('fs');
const path = require('path');
const { Server } = require('socket.io');

const port = Number(process.argv[2] || process.env.PORT || 3000);
const file = (name) => fs.readFileSync(path.join(__dirname, name), 'utf8');
const config = JSON.parse(file('adids.json'));
const roomLimit = config.maxplayer || 16;
const saves = {};
const stats = [];
let numbers = 0;

function roomCounts() {
  const map = {};
  for (const s of io.of('/').sockets.values()) if (s.data.room && s.data.room !== 'menu') map[s.data.room] = (map[s.data.room] || 0) + 1;
  return map;
}

// The last position or info (key 'pos' or 'info') of each player in a room, by id. A newcomer gets the
// positions when it joins, which makes its copies of the others, and the infos with its own info, once
// those copies are made (a copy hides its nick when it starts).
function roomState(room, key) {
  const res = {};
  for (const s of io.of('/').sockets.values()) if (s.data.room === room && s.data[key]) res[s.id] = s.data[key];
  return res;
}

// The ad ids of one of the data's networks, picked by their freq weights, in the fields the game reads.
function adIds() {
  let r = Math.random() * config.ids.reduce((sum, a) => sum + a.freq, 0);
  const { unityadsidand, andinters, andreward, unityadsidios, iosinters, iosreward } = config.ids.find((a) => (r -= a.freq) < 0);
  return { unityadsidand, andinters, andreward, unityadsidios, iosinters, iosreward };
}

// The total counts the game's own clients only: those in the menu or in a map's room (a player in a
// game counts once: its MPManager socket's room is MAP/ROOM).
function sendOnlineInfo() {
  const total = [...io.of('/').sockets.values()].filter((s) => s.data.room && !s.data.room.includes('/')).length;
  io.to('menu').emit('onlineinfo', { total, roomlimit: String(roomLimit), map: roomCounts() });
}

const httpServer = http.createServer((req, res) => {
  const url = new URL(req.url.replace(/\/{2,}/g, '/'), 'http://localhost');
  const reply = (code, type, body) => { res.writeHead(code, { 'Content-Type': type }); res.end(body); };
  if (req.method === 'POST' && url.pathname.startsWith('/emit/')) {
    let body = '';
    req.on('data', (c) => { body += c; });
    req.on('end', () => {
      const event = decodeURIComponent(url.pathname.slice(6));
      const data = body ? JSON.parse(body) : {};
      const room = url.searchParams.get('room');
      (room ? io.to(room) : io).emit(event, data);
      reply(200, 'application/json', JSON.stringify({ sent: event, room: room || null }));
    });
    return;
  }
  if (url.pathname === '/adids.json' || url.pathname === '/offers.json') return reply(200, 'application/json', file(url.pathname.slice(1)));
  if (url.pathname === '/') return reply(200, 'application/json', file('version.json'));
  if (url.pathname.startsWith('/map/')) {
    const map = decodeURIComponent(url.pathname.slice(5));
    const users = roomCounts()[map] || 0;
    const mapinfos = users < roomLimit ? [{ map, ipport: req.headers.host, server: 'stand-in', user: users }] : [];
    return reply(200, 'application/json', JSON.stringify({ mapinfos }));
  }
  if (url.pathname === '/stats') return reply(200, 'application/json', JSON.stringify({ stats, saves }));
  reply(404, 'text/plain', 'not found');
});

const io = new Server(httpServer, { cors: { origin: '*' } });

io.on('connection', (socket) => {
  socket.data.numb = String(++numbers);
  socket.emit('register', { id: socket.id });
  socket.emit('servertime', { time: Date.now() / 1000 });
  socket.emit('adsupdate', adIds());

  socket.on('joinroom', (d = {}) => {
    if (socket.data.room) {
      socket.to(socket.data.room).emit('leaveroom', { id: socket.id });
      socket.leave(socket.data.room);
    }
    socket.data.room = d.room;
    socket.data.pos = socket.data.info = undefined;
    socket.join(d.room);
    socket.emit('connectToRoom', { room: d.room });
    const pos = roomState(d.room, 'pos');
    if (Object.keys(pos).length) socket.emit('playersPos', { res: pos });
    sendOnlineInfo();
  });
  socket.on('move', (d = {}) => {
    if (!socket.data.room) return;
    socket.data.pos = { ...d, id: socket.id };
    io.to(socket.data.room).emit('playersPos', { res: { [socket.id]: socket.data.pos } });
  });
  socket.on('playerinfo', (d = {}) => {
    if (!socket.data.room) return;
    socket.data.info = d;
    io.to(socket.data.room).emit('playersinfo', { res: roomState(socket.data.room, 'info') });
  });
  socket.on('levelcomplete', (d = {}) => {
    if (socket.data.room) io.to(socket.data.room).emit('levelcomplete', { res: { nick: d.nick, time: d.time, score: d.score } });
  });
  socket.on('trap', (d = {}) => {
    if (socket.data.room) io.to(socket.data.room).emit('trap', d);
  });
  socket.on('pingg', () => socket.emit('pongg', {}));
  socket.on('totalplayer', () => socket.emit('totalplayer', { res: io.of('/').sockets.size }));

  socket.on('joinchat', (d = {}) => {
    if (socket.data.chat) socket.leave(socket.data.chat);
    socket.data.chat = d.chatroom;
    socket.join(d.chatroom);
    const n = io.of('/').adapter.rooms.get(d.chatroom).size;
    io.to(d.chatroom).emit('chatinfo', { info: n + ' online in ' + d.chatroom });
  });
  socket.on('chatmessage', (d = {}) => {
    if (socket.data.chat) io.to(socket.data.chat).emit('chatmessage', { msg: d.msg, nick: d.nick, numb: socket.data.numb });
  });
  socket.on('chatking', (d = {}) => {
    if (socket.data.chat) io.to(socket.data.chat).emit('chatking', { newking: d.newking });
  });

  // Save data is kept per player id; a client that reports no progress (a fresh install) gets back
  // what that id saved before.
  socket.on('savedata', (d = {}) => {
    if (d.progress) saves[d.id] = d;
    else if (saves[d.id]) socket.emit('savedata', saves[d.id]);
  });
  for (const ev of ['updateinfo', 'playerstats', 'giveinfo', 'DebugLookHookWS']) socket.on(ev, (d) => stats.push({ ev, id: socket.id, d }));

  socket.on('disconnect', () => {
    if (socket.data.room) socket.to(socket.data.room).emit('leaveroom', { id: socket.id });
    sendOnlineInfo();
  });
});

httpServer.listen(port, '127.0.0.1', () => console.log('servers stand-in listening on 127.0.0.1:' + port));
